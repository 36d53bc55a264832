/// <summary>
/// Groups the game's enums as nested types, so other code names them as Enum.Items, Enum.Touch,
/// Enum.Game, Enum.Scene and Enum.BallColors.
/// </summary>
public class Enum {

    public enum Items
    {
        Normal,
        Rainbow,
        Splash,
        Super,
        Vertical
    };

    public enum Touch
    {
        inGame,
        tutorial,
        rateUs,
        pause,
        onemore,
        gameOver,
        gameEnd
    };

    public enum Game
    {
        Lobby,
        Playing,
        Waiting,
        GameOver
    };

    public enum Scene
    {
        Loading,
        Load,
        Lobby,
        Game
    }

    public enum BallColors
    {
        /// <summary>
        /// All takes the value 0, so the colors run from White = 1 to Green = 5.
        /// </summary>
        All,
        White,
        Red,
        Blue,
        Yellow,
        Green
    }
}
