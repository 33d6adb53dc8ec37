/// <summary>
/// 左右按键状态
/// </summary>
public enum GameState
{
    WAIT,
    MOVE
}
