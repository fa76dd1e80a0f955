/*
 * Plays a rewarded advertisement movie. Awake caches the ad manager and the parent
 * BuyCurrencyPanel and stamps the reward's presentDate. A press then requires a currency manager,
 * passes the ad manager's play check and shows the movie only when it reports ready.
 */
using UnityEngine;

	/// <summary>
	/// NEKO動画を見る処理
	/// ここではMaioの広告を遷移
	/// </summary>
	public class MovieButton : MonoBehaviour
	{
		private AdvertisementMovieManager adManager;
		private BuyCurrencyPanel currencyPanel;

		[SerializeField]
		private PresentData rewardData;

		private void Awake()
		{
			adManager = AdvertisementMovieManager.instance;
			currencyPanel = GetComponentInParent<BuyCurrencyPanel>();
			// The reward date is taken when the component wakes, not when the movie ends.
			rewardData.presentDate = System.DateTime.Now;
		}
		/// <summary>
		/// 広告動画を再生するボタン
		/// </summary>
		public void PushSeeAdvertiseMovieButton()
		{
			if(PurchasableCurrencyManager.instance == null)
			{
				return;
			}
			if(adManager.isInitializeSuccess)
			{
				//登録を実行
				adManager.InitMaioAds();
			}

			//バリデーション可能か
			if(!adManager.OKToPlayMovie())
			{
				// Returning here skips the readiness check and the show call.
				return;
			}
			if(adManager.IsReady(false))
			{
				adManager.ShowAdvertisementMovie(false);
			}
		}
	}
