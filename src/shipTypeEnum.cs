// The kinds of ship, as Game.shipType and ShipController.ShipType() give them.
public enum shipTypeEnum
{
	WarShip = 0,
	SubShip = 1,
	BasicShip = 2
}
