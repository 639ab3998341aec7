using UnityEngine;
using UnityEngine.InputSystem;

/* 输入系统生成的输入动作类：Move为1P的WASD，Move1为2P的方向键 */
public class PlayerInputControl
{
    public GameplayActions Gameplay = new GameplayActions();

    public class GameplayActions
    {
        public InputAction Move = new InputAction(KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        public InputAction Move1 = new InputAction(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow);
    }

    public void Enable()
    {
        Gameplay.Move.Enable();
        Gameplay.Move1.Enable();
    }
    public void Disable()
    {
        Gameplay.Move.Disable();
        Gameplay.Move1.Disable();
    }
}
