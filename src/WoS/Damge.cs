/*
 * Deals one hit when constructed: the attacker's Data.Attack goes to the target's TakeDamge, and
 * both references are kept in fields.
 */
namespace WoS
{
    public class Damge
    {
        private SoldierLogic m_DamgeFrom;
        private SoldierLogic m_DamgeTo;

        public Damge(SoldierLogic from, SoldierLogic to)
        {
            m_DamgeFrom = from;
            m_DamgeTo = to;

            m_DamgeTo.TakeDamge(m_DamgeFrom.Data.Attack);
        }
    }
}
