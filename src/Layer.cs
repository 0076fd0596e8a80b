/*
 * Drives a RawImage and an Image on the same object. Each shows the texture or sprite it is given,
 * or disables itself when given null. Every image that is shown has its name passed to
 * TextureresourceManager.Mark. Awake caches both components, tags the object "Layer" and starts
 * both hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Layer : MonoBehaviour
{
	private RawImage m_rawImage;
	private Image m_Image;
	#region 操作関数

	public void UpdateTexture(Texture texture)
	{
		//textureにnullが入ってきたら
		if (texture == null)
		{
			m_rawImage.enabled = false;//画像テクスチャを非表示にして
			m_rawImage.texture = null;//nullを入れて
			return;//処理を抜ける
		}

		//テクスチャを変える
		m_rawImage.texture = texture;
		//表示する
		m_rawImage.enabled = true;


		//メモリの消去対象を更新
		TextureresourceManager.Mark(texture.name);
	}

	public void UpdateSprite(Sprite texture)
	{
		//textureにnullが入ってきたら
		if (texture == null)
		{
			m_Image.enabled = false;//画像テクスチャを非表示にして
			m_Image.sprite = null;//nullを入れて
			return;//処理を抜ける
		}

		//テクスチャを変える
		m_Image.sprite = texture;
		//表示する
		m_Image.enabled = true;


		//メモリの消去対象を更新
		TextureresourceManager.Mark(texture.name);
	}
	#endregion


	#region イベント処理
	//インスタンスが読み込まれたら
	private void Awake()
	{
		//画像のコンポーネントを取得しておく
		m_rawImage = GetComponent<RawImage>();
		gameObject.tag = "Layer";
		//最初はテクスチャを非表示にしておく
		m_rawImage.enabled = false;
		m_Image = GetComponent<Image> ();
		m_Image.enabled = false;
	}
	#endregion
}
