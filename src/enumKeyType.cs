// The kind of a planned slot, as the server's skill way gives it.
public enum enumKeyType
{
	KeyType_Move = 0,
	KeyType_WGun = 1,
	KeyType_SGun = 2,
	KeyType_Torpedo = 3,
	KeyType_DeepBomb100 = 4,
	KeyType_DeepBomb50 = 5,
	KeyType_Mine = 6,
	KeyType_Disturb = 7,
	KeyType_Repair = 8
}
