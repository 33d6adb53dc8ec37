/*
 * Turns touches into steering while playing: a press with y below 70% of Screen.height calls
 * controlPostion(1) on the right half and -1 on the left, and a release may send 0.
 */
using UnityEngine;

public class figerEvent : MonoBehaviour
{
    public playerScript playerTranform;

    private GameState rightState;
    private GameState leftState;

    void OnFingerDown(FingerDownEvent e)
    {
        if (GameManager._intance.gameState == GameControlState.PLAYING && e.Position.y < Screen.height*0.7f)
        {
            if (e.Position.x > Screen.width / 2)
            {
                playerTranform.controlPostion(1);
                rightState = GameState.MOVE;
            }
            else
            {
                playerTranform.controlPostion(-1);
                leftState = GameState.MOVE;
            }
        }
    }

    void OnFingerUp(FingerUpEvent e)
    {
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            // A release counts for the half that was pressed, even after sliding; only when both are held
            // does the release's own half tell which.
            if (rightState == GameState.MOVE && (leftState == GameState.WAIT || e.Position.x > Screen.width / 2))
            {
                // A release sends 0 only while the other half's flag is WAIT.
                if(leftState == GameState.WAIT)
                    playerTranform.controlPostion(0);
                rightState = GameState.WAIT;
            }
            else
            {
                if (rightState == GameState.WAIT)
                    playerTranform.controlPostion(0);
                leftState = GameState.WAIT;
            }
        }
    }
}
