/// <summary>
/// Contract for the clothes shop animations played when choosing a rarity and when choosing an
/// item.
/// </summary>
public interface IClothShopSceneAnimController {
	/// <summary>
	/// お洋服のレアリティ選択時のアニメーション.
	/// </summary>
	void PlaySelectRarityAnimation();
	/// <summary>
	/// お洋服の選択時アニメーション.
	/// </summary>
	void PlaySelectEquipmentAnimation();
}
