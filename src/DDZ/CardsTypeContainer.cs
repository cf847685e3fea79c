using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// The single cards, pairs and bombs of a hand, each as a list of card-name groups.
    /// </summary>
    public class CardsTypeContainer
    {
        public List<List<string>> singles;
        public List<List<string>> pairs;
        public List<List<string>> bombs;

        public CardsTypeContainer(List<List<string>> singles, List<List<string>> pairs, List<List<string>> bombs)
        {
            this.singles = singles;
            this.pairs = pairs;
            this.bombs = bombs;
        }
    }
}
