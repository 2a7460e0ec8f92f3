/// <summary>
/// Billboard shapes: horizontal, vertical or square.
/// </summary>
public enum BillboardType
{
    Horizontal,
    Vertical,
    Square
}
