/*
 * A panel controller that adds only GoMenu to EX2D_GUIController. Each override just calls its
 * base, so opening, closing and input behave exactly as in the base class.
 */
using UnityEngine;


/// <summary>
/// ゲーム演出・情報表示UI
/// </summary>
public class GameUI : EX2D_GUIController {


    /// <summary>
    /// 初期化処理。
    /// </summary>
    public override void Initialize()
    {
    }


    /// <summary>
    /// 表示開始
    /// </summary>
    public override void Open(string animationName)
    {
        base.Open(animationName);
    }

    /// <summary>
    /// 非表示開始
    /// </summary>
    public override void Close(string animationName)
    {
        base.Close(animationName);
    }

    /// <summary>
    /// No animation is played, so the panel stays Opening with input off until something calls
    /// OnOpened.
    /// </summary>
    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);
    }

    protected override void PlayCloseAnimation(string animationName)
    {
        base.PlayCloseAnimation(animationName);
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnClosed()
    {
        base.OnClosed();
    }



    /// <summary>
    /// メインメニューへ移動。
    /// </summary>
    public void GoMenu()
    {
        // Only a static flag is set; this panel's own state is left unchanged.
        GameController.GoMenuFlag = true;
    }


}
