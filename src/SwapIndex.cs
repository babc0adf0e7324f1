/// <summary>
/// Palette slots of the colour swap texture; each value is a texel index, so all stay under 256.
/// </summary>
public enum SwapIndex
{
    HighLight = 0,
    HighGrey = 1,
    LowGrey = 2,
    LowLight = 3,
    Red = 4,
    Blue = 5,
    Green = 6
}
