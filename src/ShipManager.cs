// The battle screen's hold on the ships: the own ship's information display.
public class ShipManager
{
	public ShipInforDisplayer curPlayerDis;
}
