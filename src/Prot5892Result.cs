// How a match confirmation ended (cmd 5892).
public enum Prot5892Result
{
	AllConfirmed = 0,
	BackToPool = 1,
	Stopped = 2
}
