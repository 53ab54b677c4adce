namespace Evrefen.Controls.ObjectListView
{
    /// <summary>Returns the value a column shows for a row (model) object.</summary>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>Returns the image of a row's cell: an index or a key into the list's image list.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>Turns a column value into the text shown.</summary>
    public delegate string AspectToStringConverterDelegate(object value);

    /// <summary>Returns the key of the group a row object belongs to.</summary>
    public delegate object GroupKeyGetterDelegate(object rowObject);

    /// <summary>Returns the tooltip of a cell.</summary>
    public delegate string CellToolTipGetterDelegate(OLVColumn column, object modelObject);
}
