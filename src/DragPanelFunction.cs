// The lobby panels that the side menu opens; None is the empty slot.
public enum DragPanelFunction
{
	None = -1,
	SquadRank = 0,
	Squad = 1,
	Depot = 3,
	Shop = 5,
	Rank = 6,
	Help = 8,
	Feedback = 9,
	Tutorial = 10
}
