/*
 * Plays a burst of icons flying from a start point to an end point, with a floating amount label,
 * then calls UiRolePanel.MoneyAni. SetShow ignores new requests while isplaying is set, and one of
 * three coroutines clears it at the end. Each coroutine keeps its own pool of icon objects: it
 * reuses existing ones by index and instantiates clones of hidden template objects until the pool
 * holds 20. Each icon turns itself off when its path tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class UiCoinParAni : ItemBase
{
	private static UiCoinParAni self;

	public static string UiName = "UiManager/UiCoinParAni";

	private GameObject CloneCoin;

	private GameObject CloneMoney;

	private GameObject CloneDim;

	/// <summary>
	/// The pool for the mixed coin and money burst. The constructor seeds it with the two
	/// templates, so they serve as icons 0 and 1.
	/// </summary>
	private System.Collections.Generic.List<GameObject> AniList;

	private UILabel LbMoney;

	/// <summary>
	/// Set in SetShow and cleared only at the end of a coroutine, so calls made during a burst are
	/// dropped, not queued.
	/// </summary>
	public bool isplaying;

	[HideInInspector]
	public static UiCoinParAni Self
	{
		get
		{
			if (self == null)
			{
				self = new UiCoinParAni(ToolManager.Self.LoadUi(UiName).transform);
			}
			return self;
		}
	}

	private System.Collections.Generic.List<GameObject> dimalist = new System.Collections.Generic.List<GameObject>();

	private System.Collections.Generic.List<GameObject> CoinList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// Type 1 picks the mixed burst, type 2 the diamond burst, and any other value the money-icon
	/// burst.
	/// </summary>
	public void SetShow(Vector3 beginpos, Vector3 endpos, BigInt Money, int type = 1)
	{
		if (!isplaying)
		{
			SoundHelper.Self.PlaySound("pickup");
			isplaying = true;
			Show();
			if (type == 1)
			{
				GameIe.Self.StartCoroutine(Ani(beginpos, endpos, Money));
			}
			else if (type == 2)
			{
				GameIe.Self.StartCoroutine(DimAni(beginpos, endpos, Money));
			}
			else
			{
				GameIe.Self.StartCoroutine(CoinAni(beginpos, endpos, Money));
			}
		}
	}

	private System.Collections.IEnumerator Ani(Vector3 beginpos, Vector3 endpos, BigInt money)
	{
		// A zero or negative amount hides the label by setting its alpha to 0, while the icons
		// still fly.
		if (money > new BigInt(0))
		{
			LbMoney.text = money.GetUnitText();
			LbMoney.alpha = 1f;
			LbMoney.transform.position = beginpos;
		}
		else
		{
			LbMoney.alpha = 0f;
		}
		int count = 20;
		for (int i = 0; i < count; i++)
		{
			// The first run builds the pool up to 20 icons. Later runs reuse the same objects by
			// index.
			if (i < AniList.Count)
			{
				AniList[i].SetActive(value: true);
				AniList[i].transform.position = beginpos;
				GameObject icon = AniList[i];
				// The random x offset bends each icon's curve a little differently, so the burst
				// spreads out. The midpoint's z is 0.
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				// Each callback captures its own icon local, so it turns off the object it belongs
				// to.
				AniList[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				AniList[i].name = i.ToString();
			}
			else
			{
				// New icons are cloned at random, with an even chance of the money or the coin
				// template.
				GameObject icon = Random.Range(0, 2) != 0 ? Object.Instantiate(CloneMoney) : Object.Instantiate(CloneCoin);
				icon.transform.parent = Father.transform;
				icon.transform.localScale = Vector3.one;
				AniList.Add(icon);
				AniList[i].SetActive(value: true);
				AniList[i].transform.position = beginpos;
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				AniList[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				AniList[i].name = i.ToString();
			}
			// Pauses come at i = 0, 3, 6, up to 18, which is seven pauses of 0.1 s. After these,
			// 0.1 s more and the 0.5 s label fade bring the run to about 1.3 s.
			if (i % 3 == 0)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds(0.1f);
		// The label rises 0.5 units and fades out over 0.5 s. The wait that follows matches this,
		// so MoneyAni runs after the fade.
		LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
		DOTween.To(() => LbMoney.alpha, delegate(float a)
		{
			LbMoney.alpha = a;
		}, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		UiRolePanel.Self.MoneyAni();
		isplaying = false;
	}

	private System.Collections.IEnumerator DimAni(Vector3 beginpos, Vector3 endpos, BigInt money)
	{
		// The label shows 100 times the passed amount, for example 5 shown as 500. The callers'
		// values are not changed.
		money *= 100;
		if (money > new BigInt(0))
		{
			LbMoney.text = money.GetUnitText();
			LbMoney.alpha = 1f;
			LbMoney.transform.position = beginpos;
		}
		else
		{
			LbMoney.alpha = 0f;
		}
		int count = 20;
		for (int i = 0; i < count; i++)
		{
			// Works like Ani but uses its own pool, which starts empty, so all 20 icons are
			// diamond clones.
			if (i < dimalist.Count)
			{
				dimalist[i].SetActive(value: true);
				dimalist[i].transform.position = beginpos;
				GameObject icon = dimalist[i];
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				dimalist[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				dimalist[i].name = i.ToString();
			}
			else
			{
				GameObject icon = Object.Instantiate(CloneDim);
				icon.transform.parent = Father.transform;
				icon.transform.localScale = Vector3.one;
				dimalist.Add(icon);
				dimalist[i].SetActive(value: true);
				dimalist[i].transform.position = beginpos;
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				dimalist[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				dimalist[i].name = i.ToString();
			}
			if (i % 3 == 0)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds(0.1f);
		LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
		DOTween.To(() => LbMoney.alpha, delegate(float a)
		{
			LbMoney.alpha = a;
		}, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		UiRolePanel.Self.MoneyAni();
		isplaying = false;
	}

	/// <summary>
	/// Works like Ani, with its own pool and the same x100 label scaling as DimAni.
	/// </summary>
	private System.Collections.IEnumerator CoinAni(Vector3 beginpos, Vector3 endpos, BigInt money)
	{
		money *= 100;
		if (money > new BigInt(0))
		{
			LbMoney.text = money.GetUnitText();
			LbMoney.alpha = 1f;
			LbMoney.transform.position = beginpos;
		}
		else
		{
			LbMoney.alpha = 0f;
		}
		int count = 20;
		for (int i = 0; i < count; i++)
		{
			if (i < CoinList.Count)
			{
				CoinList[i].SetActive(value: true);
				CoinList[i].transform.position = beginpos;
				GameObject icon = CoinList[i];
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				CoinList[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				CoinList[i].name = i.ToString();
			}
			else
			{
				// Every icon in this pool is a clone of the money template.
				GameObject icon = Object.Instantiate(CloneMoney);
				icon.transform.parent = Father.transform;
				icon.transform.localScale = Vector3.one;
				CoinList.Add(icon);
				CoinList[i].SetActive(value: true);
				CoinList[i].transform.position = beginpos;
				float jitter = Random.Range(-0.1f, 0.1f);
				Vector3 midpoint = new Vector3(jitter + (beginpos.x + endpos.x) / 2f, (endpos.y + beginpos.y) / 2f, 0f);
				Vector3[] path = new Vector3[3] { beginpos, midpoint, endpos };
				CoinList[i].transform.DOPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(delegate
				{
					icon.SetActive(value: false);
				});
				CoinList[i].name = i.ToString();
			}
			if (i % 3 == 0)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds(0.1f);
		LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
		DOTween.To(() => LbMoney.alpha, delegate(float a)
		{
			LbMoney.alpha = a;
		}, 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		UiRolePanel.Self.MoneyAni();
		isplaying = false;
	}

	private UiCoinParAni()
	{
	}

	/// <summary>
	/// The three templates are found and deactivated, so the clones start hidden until they are
	/// used.
	/// </summary>
	public UiCoinParAni(Transform transform)
	{
		InitTrans(transform);
		CloneCoin = transform.Find("CoinAni").gameObject;
		CloneMoney = transform.Find("MoneyAni").gameObject;
		CloneDim = transform.Find("DimAni").gameObject;
		CloneDim.SetActive(value: false);
		CloneCoin.SetActive(value: false);
		CloneMoney.SetActive(value: false);
		LbMoney = transform.Find("Label").GetComponent<UILabel>();
		AniList = new System.Collections.Generic.List<GameObject>();
		AniList.Add(CloneCoin);
		AniList.Add(CloneMoney);
		// The scale uses the plain coefficients, not the big ones that UiCash uses.
		Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);
		// The panel starts hidden, and SetShow shows it for each burst.
		Hide();
	}
}
