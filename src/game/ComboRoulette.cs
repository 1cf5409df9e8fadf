/*
 * A class with no fields and no methods.
 */
namespace game
{
    public class ComboRoulette
    {
    }
}
