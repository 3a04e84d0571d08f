using UnityEngine;

/// <summary>
/// アルファ画像ユーティリティ
/// </summary>
public class AlphaTextureUtil {

	/// <summary>
	/// アルファ画像から白画像の作成
	/// </summary>
	/// <param name="theAlphaTexture">アルファ画像</param>
	/// <returns>白色画像(ただしアルファ値はアルファ画像に依存)</returns>
	public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture){
		int itsWidth = theAlphaTexture.width;
		int itsHeight =  theAlphaTexture.height;
		// 個別アルファ値が利用できるRGBA32画像を作る
		Texture2D itsAlphaTexture = new Texture2D (itsWidth, itsHeight, TextureFormat.RGBA32, false);

		Color itsWhiteColor = new Color(1f, 1f, 1f, 1f);
		Color itsBlackColor;
		for (int itsY = 0; itsY < itsHeight; itsY++) {
			for (int itsX = 0; itsX < itsWidth; itsX++) {
				// Only the red channel is read, so the source is treated as greyscale; black gives
				// full opacity and white gives full transparency.
				itsBlackColor = theAlphaTexture.GetPixel (itsX, itsY);
				// Example: a source red of 0.25 gives a white pixel with alpha 0.75.
				itsWhiteColor.a = 1f - itsBlackColor.r;
				itsAlphaTexture.SetPixel (itsX, itsY, itsWhiteColor);	// 個別テクスチャに白+グレー色を記録
			}
		}
		// SetPixel changes are not uploaded to the GPU until Apply is called.
		itsAlphaTexture.Apply ();

		return itsAlphaTexture;
	}

}
