/*
 * Produces a random unsigned 32-bit number from four cryptographic random bytes; because every
 * byte is between 1 and 255, the result is never zero and is at least 16843009.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

/// <summary>
/// ユーザーIDのシード値を生成する.
/// </summary>
public class IDFactory {
	
	/// <summary>
	/// Create this instance.
	/// </summary>
	public uint CreateID(){

		byte[] randomByte = new byte[4];

		// RandomNumberGeneratorクラスの派生クラスで、ベストプラクティスであると考えられる
		// 暗号化 - 擬似乱数ジェネレータ のアプリケーション実装のみを使用して、
		// 生成される予測不可能な値、たとえば、不完全な乱数を提供する
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider ())
		{
			///	rng.GetBytes(byte[] data)すれば、バイト配列にランダムな値が入る
			// .GetNonZeroBytes()は境界を含み１-255バイトの値を変える
			rng.GetNonZeroBytes(randomByte);
		}

		// バイト値を整数に変換
		return BitConverter.ToUInt32(randomByte, 0);
	}
}
