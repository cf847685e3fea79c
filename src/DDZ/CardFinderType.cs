using System.Collections.Generic;

namespace DDZ
{
    // 提示1
    public delegate List<List<string>> CardsType1(List<string> topCards, List<string> myDeckCards);
    // 提示2
    public delegate List<List<string>> CardsType2(List<string> topCards, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs);
    // 提示3
    public delegate List<List<string>> CardsType3(Dictionary<string, object> topScore, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs);
}
