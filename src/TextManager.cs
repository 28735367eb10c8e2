/// <summary>
/// The word on display, logged when a round starts.
/// </summary>
public class TextManager {

    public static string wordDisplay;
}
