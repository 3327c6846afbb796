/// <summary>
/// Clothesandwing.type: 1 a suit, 2 a wing.
/// </summary>
public enum SuitType
{
    Tops = 1,
    Wing = 2,
}
