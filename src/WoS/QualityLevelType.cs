/*
 * Six quality tiers, from Fastest (0) up to Fantastic (5).
 */
namespace WoS
{

    public enum QualityLevelType
    {
        Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    }
}
