/*
 * Turns a greyscale mask into a white RGBA32 texture of the same size, and Apply is called once
 * after all pixels are set. Each pixel's alpha is one minus the mask's red channel.
 */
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
		int theWidth = theAlphaTexture.width;
		int theHeight =  theAlphaTexture.height;
		// 個別アルファ値が利用できるRGBA32画像を作る
		Texture2D theWhiteTexture = new Texture2D (theWidth, theHeight, TextureFormat.RGBA32, false);

		Color theWhiteColor = new Color(1f, 1f, 1f, 1f);
		Color theAlphaColor;
		for (int theY = 0; theY < theHeight; theY++) {
			for (int theX = 0; theX < theWidth; theX++) {
				theAlphaColor = theAlphaTexture.GetPixel (theX, theY);
				// This is inverted: a mask red of 0.2 gives an alpha of 0.8, so dark mask areas
				// stay opaque.
				theWhiteColor.a = 1f - theAlphaColor.r;
				theWhiteTexture.SetPixel (theX, theY, theWhiteColor);	// 個別テクスチャに白+グレー色を記録
			}
		}
		theWhiteTexture.Apply ();

		return theWhiteTexture;
	}

}
