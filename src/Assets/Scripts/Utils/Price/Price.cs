/*
 * Holds the price of a product: a silver amount and an IsGold flag, both fixed at construction.
 */
namespace Assets.Scripts.Utils.Price
{
    public class Price
    {
        public Price(int valueIsSilver, bool isGold)
        {
            ValueInSilver = valueIsSilver;
            IsGold = isGold;
        }

        public bool IsGold { get; private set; }
        public int ValueInSilver { get; private set; }
    }
}
