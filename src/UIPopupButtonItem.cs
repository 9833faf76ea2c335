// A button of a popup menu.
public class UIPopupButtonItem
{
	public string _id;
	public string _name;
	public string _spriteName;
	public bool _enabled;
}
