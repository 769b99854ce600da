/// <summary>
/// Holds a round id and its card decks, both as private fields with no accessors.
/// </summary>
public class BaccaratResInfo {
    private int roundId;
    private CardDeckInfo[] cardDeckInfos;

    public BaccaratResInfo() {
    }
}
