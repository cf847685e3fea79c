/*
 * Stores a division, keyed by string, of card-name lists together with the list of rounds; the
 * constructor keeps both references.
 */
using System.Collections.Generic;


namespace DDZ
{
     public class PatternDickAndRounds
    {
        //容器
        public Dictionary<string, List<List<string>>> division;

        public List<List<string>> rounds;

        public PatternDickAndRounds(Dictionary<string, List<List<string>>> division, List<List<string>> rounds) { 
            this.division = division;
            this.rounds = rounds;
        }
    }
}
