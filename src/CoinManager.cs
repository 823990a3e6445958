using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks dropped coins and splits the pending revenue across them as each is collected. Coins left
/// alone for six seconds are collected automatically.
/// </summary>
public class CoinManager : MonoBehaviour
{
	private static CoinManager _selfRef;
	public GameObject COIN_PREFAB;
	public GameObject COIN_SPAWN_EFFECT_PREFAB;
	public GameObject COIN_COLLECT_EFFECT_PREFAB;
	private List<GameObject> _coinList;
	private bool _waitingForPlayerInput;
	private readonly float _timeBeforeAutoCollect = 6f;
	private float _currTimer;
	private int _amtToCollect;
	private bool firstSpawn;
	public static CoinManager selfRef
	{
		get
		{
			return _selfRef;
		}
	}
	public bool waitingForPlayerInput
	{
		get
		{
			return _waitingForPlayerInput;
		}
	}
	public GameObject getCoin(int index)
	{
		return _coinList[index];
	}
	public int getCoinCount()
	{
		return _coinList.Count;
	}
	public void initSalesCoins()
	{
		_amtToCollect = SimManager.selfRef.var._revenue;
	}
	public void spawnCoin(Vector3 pos)
	{
		GameObject coin = UnityEngine.Object.Instantiate(COIN_PREFAB, pos, Quaternion.identity);
		_coinList.Add(coin);
		// The coin tutorial starts on the first coin only, once per manager lifetime.
		if (!firstSpawn)
		{
			firstSpawn = true;
			EventDirectorManager.selfRef.startCoinTutorial();
		}
		switch (UnityEngine.Random.Range(0, 3))
		{
		case 0:
			AudioPlayer.PlaySound(AudioPlayer.COIN_DROP_1);
			break;
		case 1:
			AudioPlayer.PlaySound(AudioPlayer.COIN_DROP_2);
			break;
		case 2:
			AudioPlayer.PlaySound(AudioPlayer.COIN_DROP_3);
			break;
		}
		// Each new coin restarts the auto-collect countdown.
		_currTimer = 0f;
		_waitingForPlayerInput = true;
	}
	public void collectedCoin(GameObject coin)
	{
		// A coin already in flight was collected before: tapped again, or reached by the auto-collect.
		if (this._coinList.Count <= 0 || LeanTween.isTweening(coin))
		{
			return;
		}
		switch (UnityEngine.Random.Range(0, 3))
		{
		case 0:
			AudioPlayer.PlaySound(AudioPlayer.COIN_COLLECTED_1);
			break;
		case 1:
			AudioPlayer.PlaySound(AudioPlayer.COIN_COLLECTED_2);
			break;
		case 2:
			AudioPlayer.PlaySound(AudioPlayer.COIN_COLLECTED_3);
			break;
		}
		int share;
		// Each coin takes an even share of what is left over the coins not yet in flight, and the
		// last coin takes the remainder, so the shares add up to the full amount. For example, 100
		// over 3 coins gives 33, then 33, then 34.
		int notInFlight = _coinList.FindAll(c => !LeanTween.isTweening(c)).Count;
		if (notInFlight > 1)
		{
			share = (int)((float)_amtToCollect / notInFlight);
			_amtToCollect -= share;
		}
		else
		{
			share = _amtToCollect;
		}
		Vector2 screenTopRight = new Vector2(Screen.width, Screen.height);
		Vector3 worldTopRight = InputManager.selfRef.screenToGameWorldPt(screenTopRight);
		LeanTween.moveX(coin, worldTopRight.x, 1f);
		// The coin stays in the list until its tween ends; shares computed meanwhile leave it out.
		LeanTween.moveY(coin, worldTopRight.y, 1f).setOnComplete(delegate
		{
			_coinList.Remove(coin);
			UnityEngine.Object.Destroy(coin);
			// Only the coin that empties the list shows the total and schedules finishSales after
			// 1.7 seconds.
			if (_coinList.Count > 0)
			{
				MainPanelManager.addMoneyInfoPanel(share);
			}
			else
			{
				MainPanelManager.addMoneyToAmtInfoPanel(SimManager.selfRef.var._moneyRevenue);
				this.Invoke("finishSales", 1.7f);
			}
		});
	}
	private void collectAllCoins()
	{
		// collectedCoin does not remove from the list right away, so indexing forward visits each
		// coin once; those already in flight are skipped there.
		for (int i = 0; i < _coinList.Count; i++)
		{
			collectedCoin(_coinList[i]);
		}
	}
	private void finishSales()
	{
		SimManager.selfRef.doneWithSalesPanel();
	}
	private void Update()
	{
		if (_waitingForPlayerInput)
		{
			_currTimer += Time.deltaTime;
			if (_currTimer >= _timeBeforeAutoCollect)
			{
				collectAllCoins();
				_waitingForPlayerInput = false;
			}
			else if (_coinList.Count <= 0)
			{
				_waitingForPlayerInput = false;
			}
		}
	}
	public void Initialize()
	{
		if (Toolbox.Instance.completedInitialize)
		{
			return;
		}
		_selfRef = this;
		_coinList = new List<GameObject>();
	}
}
