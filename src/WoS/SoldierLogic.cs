/*
 * Drives one soldier entity: its state machine, targeting, movement, combat and health. Player and
 * bot soldiers register their transforms under the "PlayerSoldiers" or "BotSoldiers" data node,
 * and each soldier keeps a snapshot of the other camp's nodes. While the Animator's Alive flag is
 * set, OnUpdate picks the nearest enemy in view or runs forward each frame. ChangeState writes the
 * chosen state both to the Animator and to the FSM's "Index" data, which the Idle, Run, Attack and
 * Die states read. Damage and heals go through SoldierData and refresh the attached health bar.
 * Deaths fire events so other soldiers reload their enemy lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;
using GameFramework.Fsm;
using GameFramework;
using GameFramework.Event;
using UnityEngine.AI;
using GameFramework.DataNode;

namespace WoS
{
    public class SoldierLogic : Entity
    {
        /// <summary>
        /// The backing field is assigned from the show userData in OnShow.
        /// </summary>
        public SoldierData Data { get=>m_SoldierData; private set => m_SoldierData= value; }

        [SerializeField]
        private SoldierData m_SoldierData;

        private SkinnedMeshRenderer m_SkinnedMeshRenderer;

        private IFsm<SoldierLogic> m_SoldierFsm;

        private FsmComponent  Fsm;  //状态机组件

        private Animator m_Animator;    //动画组件

        /// <summary>
        /// Soldiers that picked this one through SetTarget; on death each is told to CancelTarget.
        /// The list is recreated empty on every show.
        /// </summary>
        private List<SoldierLogic> m_Attackers;         //攻击者

        private SoldierCanvasLogic m_SoldierCanvasLogic;     //血条画布父节点
        
        private NavMeshAgent m_Agent;   //移动组件

        private NavMeshObstacle m_Obstacle; //动态避免碰撞组件

        private WeaponTrailController m_WeaponTrailController;  //武器残影组件
        
        /// <summary>
        /// Snapshot of the enemy node's children, reloaded in OnShow, in HasTargetInSight and on
        /// every SoldierNodeChangeEventArgs; a length of 0 means no enemy was left when it was
        /// taken.
        /// </summary>
        private IDataNode[] m_EnemyNodes;   //敌方节点

        private IDataNode m_Node;   //己方节点

        private Transform m_target; //锁定目标的transform
        private Vector3 tmpVector;      //向量缓存
        /// <summary>
        /// Distance of the nearest enemy found so far; it starts at ViewRange and is reset only in
        /// OnShow and CancelTarget, so the search accepts only enemies at or closer than this
        /// value.
        /// </summary>
        private float tmpFloat;     //浮点缓存
        private Vector3 m_LastPos;  //存储本士兵上一帧的位置
        /// <summary>
        /// Nearest enemy found by HasTargetInSight, handed to SetTarget by OnUpdate.
        /// </summary>
        private Transform tmpTransform; //缓存目标transform
        private string m_NodeName;  //己方节点名
        private string m_EnemyNodeName; //敌方节点名
        /// <summary>
        /// Agent speed read on the first show only; 0 means not yet read, and each show multiplies
        /// it by MoveSpeed.
        /// </summary>
        private float m_baseSpeed;  //基础速度
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            Fsm = GameEntry.Fsm;
            m_Animator = GetComponent<Animator>();
            m_Agent = GetComponent<NavMeshAgent>();
            m_Obstacle = GetComponent<NavMeshObstacle>();
            m_WeaponTrailController = GetComponent<WeaponTrailController>();
        }

        /// <summary>
        /// Called on every show; OnHide destroys the machine, so each show builds a fresh one.
        /// Setting Index to Idle before starting in IdleState means the first Idle update sees no
        /// transition.
        /// </summary>
        protected virtual void CreateFsm()
        {
            FsmState<SoldierLogic>[] soldierFsmStates =
            {
            new IdleState(),
            new RunState(),
            new AttackState(),
            new DieState()
        };
            // The FSM name adds the entity id so that soldiers with the same transform name still
            // get distinct FSMs.
            m_SoldierFsm = Fsm.CreateFsm(transform.name + Id, this, soldierFsmStates);
            m_SoldierFsm.SetData<VarInt>("Index", (int)SoldierState.Idle);
            m_SoldierFsm.Start<IdleState>();
        }

        /// <summary>
        /// Only the FSM data and the Animator parameter change here; the state classes act on them
        /// in their own updates.
        /// </summary>
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            if (!m_Animator.GetBool("Alive"))//如果士兵死亡，后续的一切动画改变都不执行
            {
                return;
            }

            // The node entry is rewritten only on frames where the soldier has moved.
            if (m_LastPos != transform.position)
            {
                m_LastPos = transform.position;
                GameEntry.DataNode.SetData(transform.name, (VarTransform)transform, m_Node);
            }

            if (m_target == null)
            {


                if (HasTargetInSight())     //如果在视线范围内有目标，那么目标为视野范围内“最近”的目标
                {
                    SetTarget(tmpTransform);
                }
                else//否则士兵进行前向移动
                    ChangeState(SoldierState.Run);

                // This check runs after the Run request above, so with an empty enemy snapshot
                // Idle is what the states read this frame.
                if (m_EnemyNodes.Length == 0)//如果敌方士兵全部死亡
                {
                    ChangeState(SoldierState.Idle);//士兵进入待机状态
                }
            }
            else
            {
                tmpVector = transform.position - m_target.position;

                // Strictly less than AttackRange, e.g. with range 1.5 a distance of exactly 1.5
                // keeps running; EnemyInRange likewise leaves Attack at distances of the range or
                // more.
                if (tmpVector.magnitude < m_SoldierData.AttackRange)//如果目标在攻击距离内，则进入攻击状态
                {
                    ChangeState(SoldierState.Attack);
                }
                else//否则奔向目标
                {
                    ChangeState(SoldierState.Run);
                }
            }
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_Agent.enabled = true;
            if(m_baseSpeed==0)              //获取navMeshAgent组件的初始速度
            {
                m_baseSpeed = m_Agent.speed;
            }
            m_Obstacle.enabled = true;      //一开始开启动态避障组件
            CreateFsm();

            // Fire queues the event, so it is handled after this method, once this soldier is in
            // its node; every soldier then refreshes its enemy list.
            GameEntry.Event.Fire(this, new SoldierNodeChangeEventArgs());    //显示小人时，更新节点，重置节点上所有小人对enemy的索引

            GameEntry.Event.Subscribe(SoldierNodeChangeEventArgs.EventId,OnSoldierDie); //订阅小人死亡事件

            // CreateFsm above does not read the data; every later step here does, so they must
            // stay after this assignment.
            m_SoldierData = userData as SoldierData;

            m_LastPos = transform.position;           

            m_Attackers = new List<SoldierLogic>();

            

            // E.g. a prefab agent speed of 3.5 and MoveSpeed 1.2 give an agent speed of 4.2.
            m_Agent.speed = m_SoldierData.MoveSpeed*m_baseSpeed;    //中心修改速度的地方

            if (m_SoldierData.Camp== CampType.Bot)  //如果是敌方，则更换模型材质
            {
                m_SkinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
                m_SkinnedMeshRenderer.material = GameEntry.DataNode.GetData<VarMaterial>("White");
                m_NodeName = "BotSoldiers";
                m_EnemyNodeName = "PlayerSoldiers";
                m_Node = GameEntry.DataNode.GetOrAddNode(m_NodeName);
            }
            else
            {
                m_NodeName = "PlayerSoldiers";
                m_EnemyNodeName = "BotSoldiers";
                m_Node = GameEntry.DataNode.GetOrAddNode(m_NodeName); 
            }

            GameEntry.DataNode.SetData(transform.name, (VarTransform)transform, m_Node);    //将该物体添加进士兵节点

            tmpFloat = m_SoldierData.ViewRange;                                        //用于视线范围判断        
            m_EnemyNodes = GameEntry.DataNode.GetOrAddNode(m_EnemyNodeName).GetAllChild();    //更新敌方节点子节点


            //当每次显示的时候,加载一个血条画布
            GameEntry.Entity.ShowSoldierCanvas(new SoldierCanvasData(GameEntry.Entity.GenerateSerialId(), 200, m_SoldierData, m_SoldierData.Id)
            {
                Position = new Vector3(-0.1f,-0.06f,0.2f),
            });


        }

        protected override void OnHide(object userData)
        {
            base.OnHide(userData);
            m_WeaponTrailController.HideTrail();
            // ChangeState writes to m_SoldierFsm, so it must run before the machine is destroyed
            // below.
            ChangeState(SoldierState.Idle);
            GameEntry.Fsm.DestroyFsm(m_SoldierFsm);
            GameEntry.Event.Unsubscribe(SoldierNodeChangeEventArgs.EventId, OnSoldierDie);
            // With no target, OnUpdate starts a new search after the next show.
            m_target = null;


        }

        protected override void OnAttached(EntityLogic childEntity, Transform parentTransform, object userData)
        {
            base.OnAttached(childEntity, parentTransform, userData);
            // The health bar canvas attached in OnShow arrives here; Heal, HealByRatio and
            // TakeDamge use it to refresh the bar.
            m_SoldierCanvasLogic = childEntity as SoldierCanvasLogic;
        }

        /// <summary>
        /// Keeps in tmpTransform the closest enemy below ViewRange and not farther than tmpFloat,
        /// lowering tmpFloat to it. E.g. with ViewRange 10 and enemies at 6 and 4, the enemy at 4
        /// is kept. It returns true when any enemy passed the range and angle tests, even if none
        /// beat tmpFloat and tmpTransform was left unchanged.
        /// </summary>
        private bool HasTargetInSight()          //判定视野内是否有目标，选择最近目标
        {
            bool hasTarget = false;

            // The reload happens only when the old snapshot was non-empty; once it is empty, only
            // the node change event fills it again.
            if (m_EnemyNodes.Length>0)
            {
                m_EnemyNodes = GameEntry.DataNode.GetOrAddNode(m_EnemyNodeName).GetAllChild();

                foreach (var item in m_EnemyNodes)
                {
                    // tmpVector points from the enemy to this soldier.
                    tmpVector = transform.position - (item.GetData<VarTransform>().GetValue() as Transform).position;

                    if (tmpVector.magnitude < m_SoldierData.ViewRange)//如果在视野距离内
                    {
                        if (Vector3.Dot(transform.forward, tmpVector) < m_SoldierData.ViewAngle ||
                            Vector3.Dot(transform.forward, tmpVector) > -m_SoldierData.ViewAngle)//如果在视野角度内
                        {
                            hasTarget = true;
                            if (tmpVector.magnitude <= tmpFloat)    //从节点中选择离自己最近的一个节点
                            {
                                tmpFloat = tmpVector.magnitude;
                                tmpTransform = item.GetData<VarTransform>().GetValue() as Transform; 
                            }
                        }
                    }
                }
            }

            return hasTarget;
        }

        /// <summary>
        /// Removes this soldier's entry from its camp node and hides the entity, without firing the
        /// node change event that TakeDamge fires.
        /// </summary>
        public void Clear()
        {
            GameEntry.DataNode.GetOrAddNode(m_NodeName).RemoveChild(transform.name);
            GameEntry.Entity.HideEntity(this);
        }

        /// <summary>
        /// The FSM changes state only on its next update, when the current state reads this value;
        /// a state not listed in that state's switch is ignored.
        /// </summary>
        public void ChangeState(SoldierState state)
        {
            int index = (int)state;
            m_Animator.SetInteger("Index", index);
            m_SoldierFsm.SetData<VarInt>("Index",index);
        }

        
        /// <summary>
        /// 前进
        /// </summary>
        public void SoldierRun()            
        {
            if (!m_Animator.GetBool("Alive"))
                return ;

            if (m_target!=null)
            {
                // The agent stops AttackRange minus 0.1 short of the target, e.g. 1.4 for a range
                // of 1.5, just inside the distance at which OnUpdate switches to Attack.
                m_Agent.isStopped = false;
                m_Agent.SetDestination(m_target.position);
                //调整距离
                m_Agent.stoppingDistance = m_SoldierData.AttackRange-0.1f;
            }
            else
            {
                RunForward();
            }

        }

        /// <summary>
        /// 攻击
        /// </summary>
        public void SoldierAttack()
        {
            m_Agent.isStopped = true;
        }

        /// <summary>
        /// 待机
        /// </summary>
        public void SoldierIdle()
        {
            m_Agent.isStopped = true;
        }

        /// <summary>
        /// 判断敌人是否在攻击距离内
        /// </summary>
        public void EnemyInRange()
        {
            if (m_target == null)
                return;
            tmpVector = m_target.position - transform.position;
            // At or beyond AttackRange this requests Run; with no target the state is left as it
            // is.
            if (tmpVector.magnitude >= m_SoldierData.AttackRange)
            {
                ChangeState(SoldierState.Run);
            }
        }

        private void RunForward()
        {
            m_Agent.isStopped = false;
            // Bots head toward negative x and player soldiers toward positive x, one unit past
            // their current position, with no stopping distance. RunState calls this every frame,
            // so the goal keeps moving ahead.
            if (m_SoldierData.Camp == CampType.Bot)         //“前”有着根本的不同
            {
                m_Agent.SetDestination(transform.position + Vector3.left);
            }
            else
            {
                m_Agent.SetDestination(transform.position + Vector3.right);
            }
            m_Agent.stoppingDistance = 0;

        }

        /// <summary>
        /// 将obstacle组件开启，agent组件关闭
        /// 方便使用obstacle动态避开友方阻碍
        /// </summary>
        public void TurnOnObstacle()
        {
            m_Obstacle.enabled = true;
            m_Agent.enabled = false;
        }

        /// <summary>
        /// 将obstacle组件关闭，agent组件开启
        /// 方便使用agent导航
        /// </summary>
        public void TurnOffObstacle()
        {
            m_Obstacle.enabled = false;
            m_Agent.enabled = true;

        }

        /// <summary>
        /// 关联动画事件，使士兵时刻朝向目标
        /// </summary>
        public void LookAtTarget()
        {
            transform.LookAt(m_target);
        }

        /// <summary>
        /// 关联动画事件，造成伤害
        /// </summary>
        public void CauseDamage()
        {
            // Damage is dealt only if the target is still within AttackRange when the animation
            // event fires, by creating a Damge with this soldier and the target's SoldierLogic.
            if (m_target!=null)
            {
                tmpVector = m_target.position - transform.position;
                if (tmpVector.magnitude <= m_SoldierData.AttackRange)
                {
                    new Damge(this, m_target.GetComponent<SoldierLogic>());
                }
            }
        }

        public void CauseAOEDamge()
        {
            if (m_target != null)
            {
                tmpVector = m_target.position - transform.position;
                //攻击距离内、正前方的敌人都会受到伤害
                foreach (var item in m_EnemyNodes)
                {
                    tmpVector = transform.position - (item.GetData<VarTransform>().GetValue() as Transform).position;
                    // Hits every enemy node within AttackRange that stands less than 0.45 to the
                    // side of the line this soldier faces, so those straight in front are hit.
                    if (tmpVector.magnitude <= m_SoldierData.AttackRange && Mathf.Abs(Vector3.Dot(transform.right, tmpVector) )< 0.45f)
                    {
                        new Damge(this, (item.GetData<VarTransform>().GetValue() as Transform).GetComponent<SoldierLogic>());
                    }
                }
            }
        }

        /// <summary>
        /// 关联动画事件，弓箭手造成伤害
        /// </summary>
        public void Loose()
        {
            if (m_target != null)
            {
                // The arrow starts at this soldier's x and z at a height of 0.45 with scale 0.1.
                // It flies along the direction to the target at launch and carries the target's
                // GameObject name.
                Vector3 direction = (m_target.position - transform.position).normalized;
                GameEntry.Entity.ShowArrow(new ArrowData(GameEntry.Entity.GenerateSerialId(), 100,m_target.gameObject.name, direction,this)
                {
                    Position = new Vector3(transform.position.x,0.45f,transform.position.z),
                    Scale = new Vector3(0.1f, 0.1f, 0.1f)
                });
            }
        }

        /// <summary>
        /// 关联动画，播放攻击音效
        /// </summary>
        /// <param name="index">音频索引</param>
        public void PlayHitSound(int index)
        {
            GameEntry.Sound.PlaySound(index);
        }

        /// <summary>
        /// 关联动画，播放死亡音效
        /// </summary>
        public void PlayDeathSound()
        {
            GameEntry.Sound.PlaySound(26000);
        }

        /// <summary>
        /// 将该实体加入攻击者队列
        /// </summary>
        /// <param name="soldierLogic"></param>
        public void BecomeTarget(SoldierLogic soldierLogic)
        {
            m_Attackers.Add(soldierLogic);
        }

        /// <summary>
        /// 取消目标
        /// </summary>
        public void CancelTarget()
        {
            // Resets the nearest-distance bound to ViewRange and stops the agent, so the next
            // OnUpdate searches from scratch.
            m_target = null;
            m_Agent.isStopped = true;
            tmpFloat = m_SoldierData.ViewRange;
            tmpTransform = null;
        }

        /// <summary>
        /// 设置攻击目标
        /// </summary>
        /// <param name="target"></param>
        public void SetTarget(Transform target)
        {


            // A null target is ignored. Each call adds this soldier to the target's attacker list,
            // so two calls on one target list it twice.
            if (target == null)
                return;
            m_target = target;

            target.GetComponent<SoldierLogic>().BecomeTarget(this);
        }

        /// <summary>
        /// 治疗士兵
        /// </summary>
        /// <param name="value"></param>
        public void Heal(float value)
        {
            // The event carries the amount that will actually be healed, read from Data before
            // Data.Heal changes the HP.
            GameEntry.Event.Fire(this, new UpdateSliderEventArgs(Data.GetActualHeal(value),m_SoldierData.Camp));
            Data.Heal(value);
            m_SoldierCanvasLogic.UpdateHpSlider();
        }

        public void HealByRatio(float value)
        {
            // Turns the ratio into HP, e.g. 0.003 of 1000 total HP is 3, then heals like Heal.
            float v = Data.TotalHP * value;
            GameEntry.Event.Fire(this, new UpdateSliderEventArgs(Data.GetActualHeal(v), m_SoldierData.Camp));
            Data.Heal(v);
            m_SoldierCanvasLogic.UpdateHpSlider();
        }

        /// <summary>
        /// 接受伤害
        /// </summary>
        public void TakeDamge(float value)
        {
            // The event carries the negative of the damage actually taken, computed before
            // Data.TakeDamge lowers the HP.
            GameEntry.Event.Fire(this, new UpdateSliderEventArgs(-m_SoldierData.GetActualDamge(value),m_SoldierData.Camp));
            if (m_SoldierData.TakeDamge(value))//如果生命值小于0
            {
                // Alive is cleared first, so OnUpdate and SoldierRun ignore this soldier from now
                // on.
                m_Animator.SetBool("Alive", false);
                m_Agent.isStopped = true;
                m_Obstacle.enabled = false;
                PlayDeathSound();
                ChangeState(SoldierState.Die);                  //改变状态机状态至Die        
                // Each attacker drops this soldier as target before the list is emptied, so they
                // all search again on their next update.
                foreach (var item in m_Attackers)
                {
                    item.CancelTarget();                        //取消其他士兵对自己的锁定
                }
                m_Attackers.Clear();
                // The entry is removed before the event fires, so every soldier that reloads its
                // enemy snapshot no longer sees this one.
                GameEntry.DataNode.GetOrAddNode(m_NodeName).RemoveChild(transform.name);
                GameEntry.Event.Fire(this, new SoldierNodeChangeEventArgs());   //士兵死亡，则更新节点子节点，使得其他为此死亡士兵锁定的目标重新锁定目标
            }
            // This runs on death too, and a ratio of exactly 0 hides the bar.
            m_SoldierCanvasLogic.UpdateHpSlider();          //更新血量条
        }

        private void StopMove()
        {
            m_Agent.enabled = false;
        }

        private void StartMove()
        {
            m_Agent.enabled = true;
        }

        /// <summary>
        /// 关联动画，士兵死后操作
        /// </summary>
        public void SoldierDead()
        {
            GameEntry.Entity.HideEntity(this);
        }

        /// <summary>
        /// 处理监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSoldierDie(object sender,GameEventArgs e)
        {
            // Handles every SoldierNodeChangeEventArgs, fired both when a soldier is shown and
            // when one dies, by reloading the enemy snapshot.
            m_EnemyNodes = GameEntry.DataNode.GetOrAddNode(m_EnemyNodeName).GetAllChild();
        }


        
        public void GetBuff(Buff buff)
        {
            // Bot soldiers never gain or lose buffs; soldiers of other camps pass them on to
            // SoldierData.
            if(Data.Camp==CampType.Bot)
            {
                return;
            }
            Data.GetBuff(buff);
        }

        public void LoseBuff(Buff buff)
        {
            if(Data.Camp==CampType.Bot)
            {
                return;
            }
            Data.LoseBuff(buff);
        }
    }


}
