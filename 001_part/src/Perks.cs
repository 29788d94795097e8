/*
 * Serializable save data: a perk array sized from UpgradesController.Instance.perksAmount when
 * constructed, and an extra slot's unlock flag.
 */
using System;

[Serializable]
public class Perks
{
    public PerksStruct[] perks = new PerksStruct[UpgradesController.Instance.perksAmount];

    [Serializable]
    public struct PerksStruct
    {
        public string name;
        public int number;
        public bool unlocked;
        public int assignedSlotNumber;
    }
}
[Serializable]
class AdditionalSlot
{
    public bool unlocked;
}
