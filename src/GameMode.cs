/// <summary>
/// The two modes of play: free and career.
/// </summary>
public enum GameMode
{
      FreeMode,
      CareerMode,
}
