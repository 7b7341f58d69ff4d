/*
 * Shows one lobby slot, either as a reserved placeholder or as a player panel whose colour
 * reflects the ready state. Setting Reserved switches between the two panels. SetData colours the
 * slot and, on the master client only, wires the kick button to send a kick RPC through that
 * player's view.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlot : MonoBehaviour {

	[SerializeField]
	GameObject reservedPanel;
	[SerializeField]
	GameObject slotPanel;

	[Header("UI:")]
	[SerializeField]
	Text nickName;
	[SerializeField]
	Button kickPlayer;
	[SerializeField]
	RawImage profileImage;
	[SerializeField]
	[Header("Ready image")]
	Image slotImage;
	[SerializeField]
	Color readyColor;
	[SerializeField]
	Color unReadyColor;

	bool reserved = false;
	public bool Reserved
	{
		get { return reserved; }
		// The setter updates the panels at once, so the flag and what is shown stay in step.
		set
		{
			reserved = value;
			SetReserved ();
		}
	}

	public void SetReserved()
	{
		reservedPanel.SetActive (reserved);
		slotPanel.SetActive (!reserved);
	}

	/// <summary>
	/// Устанавливает данные в слот.
	/// </summary>
	/// <param name="data">Сами данные.</param>
	public void SetData(SlotData data)
	{
		slotImage.color = data.ready ? readyColor : unReadyColor;

		// The listener from the last SetData is replaced, so a click kicks only the current player.
		kickPlayer.onClick.RemoveAllListeners ();
		if (!PhotonNetwork.isMasterClient)
			kickPlayer.gameObject.SetActive (false);
		else kickPlayer.onClick.AddListener (() => {
			// The lambda captures data, so each slot's button targets the view ID it was last
			// given.
			PhotonView.Find (data.playerViewID).RPC ("RpcKick", PhotonTargets.MasterClient);
		});
	}

	public static Texture2D GetSteamImageAsTexture2D(int iImage)
	{
		return null;
	}

	public void ResetSlot()
	{
		slotImage.color = unReadyColor;
	}
}

public class SlotData
{
	public long steamAccountID;
    public int level;
    public bool ready;

    public int playerViewID;
}
