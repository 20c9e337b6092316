/*
 * Fills the exSpriteFont on this object with the game message named by m_Mesage_ID. It retries
 * once per frame until the label exists and the lookup returns non-empty text.
 */
using UnityEngine;
using System.Collections;

public class ExMessageHelper : MonoBehaviour {

    [SerializeField]
    private string m_Mesage_ID;

    private bool m_Complete = false;

	// Use this for initialization
	IEnumerator Start () {
        while(!this.m_Complete)   {
            exSpriteFont Label = gameObject.GetComponent<exSpriteFont>();
            if (Label != null)
            {
                // Enum.Parse throws if the stored text is not a Game_msg member name.
                Message.Game_msg MessageId = (Message.Game_msg)System.Enum.Parse(typeof(Message.Game_msg), m_Mesage_ID);
                string Mes = App.UI.GetGameMessage(MessageId);
                if (!string.IsNullOrEmpty(Mes))
                {
                    Label.text = Mes;
                    this.m_Complete = true;
                }

            }
            yield return null;
        }

	}
}
