/*
 * Turns pointer input on a screen-covering element into camera pans and taps. Horizontal drag
 * movement fires CameraMoveEventArgs, and a release without any drag sends the position to the
 * parent HUDForm's OnClickScreen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace WoS
{
    public class ScreenController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        private float delta;
        private bool isDrag;
        private Vector2 tmpPoint = Vector2.zero;

        public void OnDrag(PointerEventData eventData)
        {
            // A zero tmpPoint marks the start of a drag, so the first drag event moves by 0. After
            // that, dragging 100 pixels right sends -0.3.
            if (tmpPoint == Vector2.zero)
            {
                tmpPoint = eventData.position;
            }
            delta = eventData.position.x - tmpPoint.x;
            tmpPoint = eventData.position;
            GameEntry.Event.Fire(this, new CameraMoveEventArgs(-delta * 0.003f));
            isDrag = true;
        }

        /// <summary>
        /// Left empty but needed: Unity only sends pointer-up to objects that also handle
        /// pointer-down.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {

        }

        public void OnPointerUp(PointerEventData eventData)
        {
            tmpPoint = Vector2.zero;
            // A release after any drag is not a tap, and without a HUDForm parent, taps are
            // ignored.
            if (!isDrag && transform.parent.GetComponent<HUDForm>() != null)
            {
                transform.parent.GetComponent<HUDForm>().OnClickScreen(new Vector3(eventData.position.x, eventData.position.y));
            }
            isDrag = false;
        }

        private void Start()
        {

        }

        private void Update()
        {

        }
    }
}
