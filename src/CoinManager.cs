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
	private readonly float _timeB4OwnselfCollect = 6f;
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
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(COIN_PREFAB, pos, Quaternion.identity);
		_coinList.Add(gameObject);
		// The coin tutorial starts on the first coin only, once per manager lifetime.
		if (!firstSpawn)
		{
			firstSpawn = true;
			EventDirectorManager.selfRef.startCoinTutorial();
		}
		int num = UnityEngine.Random.Range(0, 3);
		switch (num)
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
		int num = UnityEngine.Random.Range(0, 3);
		switch (num)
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
		int num2;
		// Each coin takes an even share of what is left over the coins not yet in flight, and the
		// last coin takes the remainder, so the shares add up to the full amount. For example, 100
		// over 3 coins gives 33, then 33, then 34.
		int notInFlight = _coinList.FindAll(c => !LeanTween.isTweening(c)).Count;
		if (notInFlight > 1)
		{
			num2 = (int)((float)_amtToCollect / (float)notInFlight);
			_amtToCollect -= num2;
		}
		else
		{
			num2 = _amtToCollect;
		}
		Vector2 vector = new Vector2((float)Screen.width, (float)Screen.height);
		Vector3 position = InputManager.selfRef.screenToGameWorldPt(vector);
		LeanTween.moveX(coin, position.x, 1f);
		// The coin stays in the list until its tween ends; shares computed meanwhile leave it out.
		LeanTween.moveY(coin, position.y, 1f).setOnComplete(delegate
		{
			_coinList.Remove(coin);
			UnityEngine.Object.Destroy(coin);
			// Only the coin that empties the list shows the total and schedules finishSales after
			// 1.7 seconds.
			if (_coinList.Count > 0)
			{
				MainPanelManager.addMoneyInfoPanel(num2);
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
			if (_currTimer >= _timeB4OwnselfCollect)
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
