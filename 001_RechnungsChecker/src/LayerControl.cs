namespace RechnungsChecker;

/// <summary>
/// A settings control that reports whether its input is valid.
/// </summary>
public interface IValidatingControl
{
    bool Valid { get; }
}

/// <summary>
/// A settings control with a name to show in a list.
/// </summary>
public interface INameableControl
{
    string DisplayName { get; set; }
}

/// <summary>
/// Joins a list box, a panel and the "+"/"-" buttons: the list shows each layer's ToString() with
/// "{index}" as its 1-based place, "+" adds a new layer unless BeforeItemAdded refuses, "-" removes the
/// selected one, and selecting a layer shows it in the panel.
/// </summary>
public class LayerControl<T> where T : Control, IValidatingControl, INameableControl, new()
{
    private readonly List<T> _layers = new();
    private readonly ListBox _list;
    private readonly Panel _panel;

    public event EventHandler<ItemChangedEventArgs> ItemAdded;
    public event EventHandler<ItemChangedEventArgs> ItemRemoved;
    public event EventHandler<ItemChangedEventArgs> ItemNameUpdated;
    public event EventHandler<T> AfterItemSelected;
    public Func<bool> BeforeItemAdded { get; set; }

    public LayerControl(ListBox list, Panel panel, Button add, Button remove)
    {
        _list = list;
        _panel = panel;
        add.Click += (o, e) =>
        {
            if (BeforeItemAdded == null || BeforeItemAdded())
            {
                Add(new T());
                _list.SelectedIndex = _layers.Count - 1;
            }
        };
        remove.Click += (o, e) => Remove(_list.SelectedIndex);
        _list.SelectedIndexChanged += (o, e) => Show(_list.SelectedIndex);
    }

    public List<T> GetLayers() => _layers.ToList();

    public void Add(T layer)
    {
        _layers.Add(layer);
        layer.Dock = DockStyle.Fill;
        // A layer's name can follow its fields, so the list is brought up to date when one is left.
        layer.Leave += (o, e) => UpdateName(_layers.IndexOf(layer));
        _list.Items.Add(Name(_layers.Count - 1));
        ItemAdded?.Invoke(this, new ItemChangedEventArgs(_layers.Count - 1));
    }

    public void Remove(int index)
    {
        if (index < 0 || index >= _layers.Count)
            return;
        var layer = _layers[index];
        _layers.RemoveAt(index);
        _panel.Controls.Remove(layer);
        _list.Items.RemoveAt(index);
        for (var i = index; i < _layers.Count; i++)
            _list.Items[i] = Name(i);
        _panel.Visible = _panel.Controls.Count > 0;
        ItemRemoved?.Invoke(this, new ItemChangedEventArgs(index));
    }

    private string Name(int index) => _layers[index].ToString().Replace("{index}", (index + 1).ToString());

    private void UpdateName(int index)
    {
        if (index < 0 || Equals(_list.Items[index], Name(index)))
            return;
        _list.Items[index] = Name(index);
        ItemNameUpdated?.Invoke(this, new ItemChangedEventArgs(index));
    }

    private void Show(int index)
    {
        if (index < 0 || index >= _layers.Count || _panel.Controls.Contains(_layers[index]))
            return;
        _panel.Controls.Clear();
        _panel.Controls.Add(_layers[index]);
        _panel.Visible = true;
        AfterItemSelected?.Invoke(this, _layers[index]);
    }
}
