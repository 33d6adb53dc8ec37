// Stand-in for the sign-in service (GameCenterManager): not rebuilt; Start only notes that it started.
public class GameCenterManager
{
    static GameCenterManager instance;
    public bool started;

    public static GameCenterManager GetInstance() => instance ??= new GameCenterManager();

    public void Start() => started = true;
}
