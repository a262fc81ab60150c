/// <summary>
/// The root of the model objects: a name, and a selection that the editors and menus follow.
/// </summary>
public abstract class SelectableObject : CMath
{
	private string _name;
	protected bool _selected;
	protected int _menuTableType;
	public SelectionChangedDelegate _selectionChangedDelegate;

	public string name()
	{
		return _name;
	}

	public virtual void setName(string n)
	{
		_name = n;
	}

	public bool selected()
	{
		return _selected;
	}

	public void setSelected(bool f)
	{
		// Returning early when the value is unchanged means the delegate fires only on a real
		// transition, so listeners never get a repeated notification.
		if (_selected == f)
			return;
		_selected = f;
		if (_selectionChangedDelegate != null)
			_selectionChangedDelegate(this);
	}

	// selects or deselects; true when the selection changed
	public bool select(bool f)
	{
		bool changed = (_selected != f);
		setSelected(f);
		return changed;
	}

	public int menuTableType()
	{
		return _menuTableType;
	}

	public abstract void edit();
}
