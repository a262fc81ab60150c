/*
 * Keeps a sorted block of entries at the end of a ToolStripMenuItem's drop-down, after the items
 * the menu already had when setMenu was called. Each entry carries a MenuTableTag whose Type sets
 * its group. add places an entry after every lower type and, within its own type, alphabetically
 * by case-insensitive name, and puts separators between groups of different type. remove deletes
 * the entry and then tidies one leftover separator, and renaming or retyping is a remove followed
 * by an add so the entry is re-sorted. Clicking an entry activates or edits its object, and
 * setMenu must run before any other method.
 */
using System;
using System.Windows.Forms;


/// <summary>
/// Tag on every managed item and separator; separators always get a null RepresentedObject, which
/// the neighbour checks in add use to tell them from entries.
/// </summary>
public class MenuTableTag
{
    public int Type;
    public Object RepresentedObject;

    public MenuTableTag(int type, Object representedObject)
    {
        Type = type;
        RepresentedObject = representedObject;
    }


}

public class MenuTable
{
    private ToolStripMenuItem _menu;
    private MenuTable _shadow;
    /// <summary>
    /// Index of the first managed item; everything before it is the menu's own content and is
    /// skipped by every scan.
    /// </summary>
    private int _origin;

    public void setMenu(ToolStripMenuItem menu)
    {
        _menu = menu;
        if (_menu == null)
        {
            return;
        }
        // Snapshot of the existing item count; with a null menu _origin keeps its previous value.
        _origin = _menu.DropDownItems.Count;
        _shadow = null;
    }

    public void dealloc()
    {
        removeAll();
    }

    /// <summary>
    /// Hook run on each new entry after its text, tag and click handler are set and before it is
    /// inserted.
    /// </summary>
    public virtual void customizeMenuItem(ToolStripMenuItem item)
    {
    }

    public void add(Object theObject, string name, int type)
    {
        // When a shadow table is set, the same add is repeated on it first.
        if (_shadow != null)
        {
            _shadow.add(theObject, name, type);
        }
        int locToInsert;

        //if there are no items
        if (_origin > 0 && _origin == _menu.DropDownItems.Count)
        {
            // The separator lands at the old _origin and _origin moves past it, so it stays
            // outside the scanned range and sits just before the first entry; a menu with no items
            // of its own gets none.
            ToolStripSeparator originSeparator = new ToolStripSeparator();
            originSeparator.Tag = new MenuTableTag(type, null);
            _menu.DropDownItems.Insert(_origin, originSeparator);
            _origin++;
        }
        locToInsert = _origin;

        ToolStripItem currentItem;
        MenuTableTag theCurrentItemTag;
        string itemText;
        // Lower types are passed over; the scan stops at the first item of a higher type, or at a
        // same-type entry whose lowercased text sorts after name, so equal names go after existing
        // ones. Separators carry the type of the group they precede, so a lower-type add stops
        // before them. Example: in [A(1), sep(3), B(3)], adding C of type 2 stops at sep(3), index
        // 1.
        for (; locToInsert < _menu.DropDownItems.Count; locToInsert++)
        {
            currentItem = _menu.DropDownItems[locToInsert];
            theCurrentItemTag = currentItem.Tag as MenuTableTag;
            if (theCurrentItemTag.Type >= type)
            {
                if (theCurrentItemTag.Type > type)
                {
                    break;
                }
                if (!(currentItem is ToolStripSeparator))
                {
                    itemText = currentItem.Text;
                    if (itemText.ToLower().CompareTo(name.ToLower()) == 1)
                    {
                        break;
                    }
                }
            }
        }
        if (locToInsert > _origin)
        {
            ToolStripItem itemBeforeLoc = _menu.DropDownItems[locToInsert - 1];
            MenuTableTag beforeItemMenuTableTag = itemBeforeLoc.Tag as MenuTableTag;
            // A preceding entry of another type gets a separator tagged with the new type; a
            // preceding separator has a null object and needs none. In the example A has type 1,
            // giving [A, sep(2), C, sep(3), B].
            if (beforeItemMenuTableTag.RepresentedObject != null && beforeItemMenuTableTag.Type != type)
            {
                ToolStripSeparator beforeSeparator = new ToolStripSeparator();
                beforeSeparator.Tag = new MenuTableTag(type, null);
                _menu.DropDownItems.Insert(locToInsert, beforeSeparator);
                locToInsert++;
            }
        }
        ToolStripMenuItem itemToInsert = new ToolStripMenuItem();
        itemToInsert.Text = name;
        itemToInsert.Tag = new MenuTableTag(type, theObject);
        itemToInsert.Click += new EventHandler(ClickEventHandler);
        customizeMenuItem(itemToInsert);

        _menu.DropDownItems.Insert(locToInsert, itemToInsert);

        if (locToInsert + 1 < _menu.DropDownItems.Count)
        {
            // A following separator casts to null, so no second separator is added; a new one
            // takes the following entry's type so it stays at the head of that group.
            ToolStripMenuItem afterItem = _menu.DropDownItems[locToInsert + 1] as ToolStripMenuItem;
            if (afterItem != null)
            {
                MenuTableTag afterItemMenuTableTag = afterItem.Tag as MenuTableTag;
                if (afterItemMenuTableTag.RepresentedObject != null && afterItemMenuTableTag.Type != type)
                {
                    ToolStripSeparator afterSeparator = new ToolStripSeparator();
                    afterSeparator.Tag = new MenuTableTag(afterItemMenuTableTag.Type, null);
                    _menu.DropDownItems.Insert(locToInsert + 1, afterSeparator);
                }
            }
        }
    }

    private int menuIndexOfItemWithRepresentedObject(Object theObject)
    {
        int i;
        int segmentIndex = -1;
        // Reference equality on Object; the first match from _origin wins, and -1 means absent.
        for (i = _origin; i < _menu.DropDownItems.Count; i++)
        {
            MenuTableTag tag = _menu.DropDownItems[i].Tag as MenuTableTag;
            if (theObject == tag.RepresentedObject)
            {
                segmentIndex = i;
                break;
            }
        }
        return segmentIndex;

    }

    public void remove(Object theObject)
    {
        if (_shadow != null)
        {
            _shadow.remove(theObject);
        }

        int index = menuIndexOfItemWithRepresentedObject(theObject);

        if (index == -1)
        {
            return;
        }
        _menu.DropDownItems.RemoveAt(index);

        // No entries left: drop the separator add placed at _origin - 1 and move _origin back over
        // it.
        if (_origin == _menu.DropDownItems.Count)
        {
            if (_origin > 0)
            {
                _menu.DropDownItems.RemoveAt(_origin - 1);
                _origin--;
            }
        }
        else
        {
            // Only one cleanup runs per call: a separator left at the top of the block, two
            // adjacent separators at the removed spot, or a trailing separator. Example: removing
            // C from [A, sep(2), C, sep(3), B] leaves sep(2) and sep(3) at indexes 1 and 2, and
            // sep(2) is removed, keeping the one tagged for B's group.
            if (_origin < _menu.DropDownItems.Count && _menu.DropDownItems[_origin] is ToolStripSeparator)
            {
                _menu.DropDownItems.RemoveAt(_origin);
            }
            else if (index < _menu.DropDownItems.Count && _menu.DropDownItems[index] is ToolStripSeparator && index > 1 && _menu.DropDownItems[index - 1] is ToolStripSeparator)
            {
                _menu.DropDownItems.RemoveAt(index - 1);
            }
            else if (_menu.DropDownItems.Count > 1 && _menu.DropDownItems[_menu.DropDownItems.Count - 1] is ToolStripSeparator)
            {
                _menu.DropDownItems.RemoveAt(_menu.DropDownItems.Count - 1);
            }

        }
    }

    public void removeAll()
    {
        // Remove our items (keep the original menu items)
        while (_origin < _menu.DropDownItems.Count)
        {
            _menu.DropDownItems.RemoveAt(_origin);
        }

        // The last one is a separator, clean it
        if (_menu.DropDownItems.Count > 0 && _menu.DropDownItems[_menu.DropDownItems.Count - 1] is ToolStripSeparator)
        {
            _menu.DropDownItems.RemoveAt(_menu.DropDownItems.Count - 1);
        }

        // Reset so the next add starts again from the menu's own items.
        _origin = _menu.DropDownItems.Count;
    }

    public void changeNameOfObject(Object theObject, string name)
    {
        int indexToRemove = menuIndexOfItemWithRepresentedObject(theObject);
        if (indexToRemove == -1)
        {
            return;
        }
        // The type is read before remove so add restores the entry into the same group, re-sorted
        // by its new name.
        ToolStripMenuItem target = _menu.DropDownItems[indexToRemove] as ToolStripMenuItem;
        MenuTableTag itemTag = target.Tag as MenuTableTag;
        int type = itemTag.Type;
        remove(theObject);
        add(theObject, name, type);
    }

    public void changeTypeOfObject(Object theObject, int type)
    {
        int indexToChange = menuIndexOfItemWithRepresentedObject(theObject);
        ToolStripMenuItem target = _menu.DropDownItems[indexToChange] as ToolStripMenuItem;
        // The name is kept while add re-inserts the entry under the new type's group.
        string theName = target.Text;
        remove(theObject);
        add(theObject, theName, type);
    }

    public void tick(Object theObject, bool flag)
    {
        int index = menuIndexOfItemWithRepresentedObject(theObject);
        ToolStripMenuItem target = _menu.DropDownItems[index] as ToolStripMenuItem;
        target.Checked = flag;
    }

    private void ClickEventHandler(object sender, EventArgs e)
    {
        ToolStripMenuItem sendingMenuItem = sender as ToolStripMenuItem;

        MenuTableTag itemTag = sendingMenuItem.Tag as MenuTableTag;
        // An entry representing a Form brings it forward; any other object is cast to
        // BiotSavart.BiotObject and edited.
        if (itemTag.RepresentedObject is Form)
        {
            Form menuForm = itemTag.RepresentedObject as Form;
            menuForm.Activate();
        }
        else
        {
            BiotSavart.BiotObject biotObject = itemTag.RepresentedObject as BiotSavart.BiotObject;
            biotObject.edit();
        }
    }
}
