/// <summary>
/// Equipment slot of a hero, the index of its slot arrays: 1 to 5, slot 0 unused. The second earring
/// and ring slots (3 and 5) start locked. Equipment to Equipment10 are the protocol's slot numbers.
/// </summary>
public enum eEquipSlotType
{
	_None = 0,
	Relic = 1,
	Earring = 2,
	Earring2 = 3,
	Ring = 4,
	Ring2 = 5,
	Accessory = Relic,

	Equipment = 1,
	Equipment2 = 2,
	Equipment3 = 3,
	Equipment4 = 4,
	Equipment5 = 5,
	Equipment6 = 6,
	Equipment7 = 7,
	Equipment8 = 8,
	Equipment9 = 9,
	Equipment10 = 10,
}
