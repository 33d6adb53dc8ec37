/*
 * Builds a horizontal role carousel in a ScrollRect and lets the player pick, unlock or try roles.
 * Start clones ten items from a template, gives each index a normalized scroll position from 0 to
 * 1 in ninths, and wires click handlers only on locked roles. Ending a drag moves the selection by
 * at most one role, enlarges it, saves it if unlocked and otherwise shows the price and try
 * buttons. Update eases the scroll toward the selected position whenever no drag is active, and
 * unlockRole spends 5000 coins on the selected role.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UI_Role : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
	
	public GameObject m_role;
	public RectTransform contant;
	private Image[] image;

	[Header("Role Image")]
	public Sprite[] spr_roles = new Sprite[10];
	private int gap = 200;
	private GameObject[] role_image = new GameObject[10];
	public GameObject purchase_prise;
	public GameObject btn_useTry;
	private int unlockCoin = 5000;
	private int totalRoles = 10;
	private int m_curRoleIndex;

	void Start () {

		image = new Image[totalRoles];

		Constant.ROLE_INDEX = PlayerPrefs.GetInt ("ROLE_INDEX", 0);

		rolePositions = new float[totalRoles];
		// With ten roles posStep is 1/9, so index 1 sits near 0.111 and index 8 near 0.889; the
		// last is set to exactly 1 so summing steps cannot fall short.
		posStep = 1f / (totalRoles - 1);
		for (int i = 0; i < totalRoles; i++) {
			
			if (i == 0) {
				
				rolePositions [i] = 0f;
			} else if (i == rolePositions.Length-1) {
				rolePositions [i] = 1f;
			} else {
				rolePositions [i] = posStep + rolePositions [i-1];
			}

			role_image[i] = GameObject.Instantiate (m_role, Vector3.zero, Quaternion.identity);
			role_image [i].transform.SetParent (contant);
			image [i] = role_image[i].GetComponent<Image> ();
			role_image [i].transform.localScale = Vector3.one;
			// Offsets run from -900 for index 0 to 900 for index 9, centring the ten items; the
			// 4.5 matches ten roles.
			role_image[i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((i-4.5f) * gap, 0);

		    if (Saver.GetRoleUnlock(i) != 0) {
				role_image [i].GetComponent<Image> ().sprite = spr_roles [i];
			} else {
				if (Saver.GetIsTryUseOn(i)) {
					role_image [i].GetComponent<Image> ().sprite = spr_roles [i];
					role_image [i].GetComponent<Image> ().color = Color.gray;
				}
				role_image [i].GetComponent<Button> ().onClick.RemoveAllListeners ();
				// A fresh copy per pass keeps each listener on its own index, since the lambda
				// would otherwise share the loop variable.
				int id = i;
				role_image [i].GetComponent<Button> ().onClick.AddListener (() => OnClick (id));
			}
		}

		scrollRect = GetComponent<ScrollRect> ();

		// The restored ROLE_INDEX must lie in 0 to 9, or these lookups throw.
		scrollRect.horizontalNormalizedPosition = rolePositions[Constant.ROLE_INDEX];

		targetPosX = rolePositions [Constant.ROLE_INDEX];

		role_image [Constant.ROLE_INDEX].transform.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), 0.3f);

		purchase_prise.SetActive (false);

		btn_useTry.SetActive (false);
	}


	private float[] rolePositions;
	private float posStep;

	private ScrollRect scrollRect;
	private float targetPosX;
	private bool IsDrag;

	public void OnBeginDrag(PointerEventData eventData)
	{
		IsDrag = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		IsDrag = false;
		float posX = scrollRect.horizontalNormalizedPosition;
		Debug.Log ("posX" + posX);

		// One drag moves at most one role; releasing within 0.01 of the current position keeps it.
		// Example: at index 3 (0.333), a release at 0.5 selects index 4.
		if (posX > rolePositions[Constant.ROLE_INDEX] + deviation) {
			if (Constant.ROLE_INDEX < rolePositions.Length - 1) {
				role_image [Constant.ROLE_INDEX].transform.DOScale (Vector3.one, 0.3f);
				Constant.ROLE_INDEX++;
				role_image [Constant.ROLE_INDEX].transform.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), 0.3f);

			}
		} else if (posX < rolePositions [Constant.ROLE_INDEX] - deviation) {
			if (Constant.ROLE_INDEX != 0) {
				role_image [Constant.ROLE_INDEX].transform.DOScale (Vector3.one, 0.3f);
				Constant.ROLE_INDEX--;
				role_image [Constant.ROLE_INDEX].transform.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), 0.3f);
			}

		}

		// Only unlocked roles are saved, so a locked role being previewed is not restored on the
		// next Start.
		if (Saver.GetRoleUnlock (Constant.ROLE_INDEX) != 0) {
			PlayerPrefs.SetInt ("ROLE_INDEX", Constant.ROLE_INDEX);
			purchase_prise.SetActive (false);
			btn_useTry.SetActive (false);
		} else {
			purchase_prise.SetActive (true);
			if (Singleton<SDKInteractive>.Instance.HasTyrOutVideo) {
				btn_useTry.SetActive (true);
			}
			
		}
		targetPosX = rolePositions [Constant.ROLE_INDEX];

	}

	private float speed = 10f;
	private float deviation = 0.01f;

	void Update()
	{
		if (IsDrag) return;
		// Each frame closes about deltaTime times 10 of the gap, roughly 17% at 60 frames per
		// second.
		scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetPosX, Time.deltaTime * speed);
	}


	public void unlockRole(){
		if (Saver.GetCoin () >= unlockCoin) {
			Singleton<Sound>.Instance.PlayEffect ("role_Unlock");
			Singleton<SDKInteractive>.Instance.UpdateTotalGoldNum(-unlockCoin);
			Saver.SetRoleUnlock (Constant.ROLE_INDEX, 1);
			PlayerPrefs.SetInt ("ROLE_INDEX", Constant.ROLE_INDEX);

			int index = Constant.ROLE_INDEX;
			// The index is captured so the sprite change after the shake goes to the unlocked item
			// even if the selection moves meanwhile.
			role_image [index].transform.DOShakeRotation (0.6f, 80, 80, 90).OnComplete (() => unlockRole2(index));

			purchase_prise.SetActive (false);
			btn_useTry.SetActive (false);
		} else {

			Singleton<SDKInteractive>.Instance.ShowShop ();
		}
	}

	void unlockRole2(int index){
		role_image [index].GetComponent<Image> ().sprite = spr_roles [index];
		// White clears the gray tint given to try-use roles.
		role_image [index].GetComponent<Image> ().color = Color.white;

	}


	public void OnClickTryUseRole(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		Saver.ShowVideo ("tryout");
	}


	public void OnClick(int id){

		// With enough coins nothing happens here; unlocking goes through unlockRole.
		if (Saver.GetCoin () < unlockCoin) {

			Singleton<SDKInteractive>.Instance.ShowShop ();
		}
	
	}






}
