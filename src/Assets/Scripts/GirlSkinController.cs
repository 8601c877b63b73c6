using UnityEngine;
using UnityEngine.UI;

public class GirlSkinController : MonoBehaviour
{
	//
	// Shown where a part is not worn.
	//
	public Sprite emptySprite;

	public Image backHair;
	public Image frontHair;
	public Image hat;
	public Image corset;
	public Image pants;
	public Image dress;
	public Image sockLeft;
	public Image sockRight;
	public Image shoeLeft;
	public Image shoeRight;
	public Image bracelet;
	public Image bag;
	public Image necklace;
	public Image earringLeft;
	public Image earringRight;

	//
	// The face paint surface; shows the face mask saved by the face paint salon.
	//
	public AdvancedMobilePaint.AdvancedMobilePaint faceMask;

	void Start()
	{
		SetGirlClothes();
	}

	//
	// Puts on every part saved in GlobalVariables.
	//
	public void SetGirlClothes()
	{
		SetPart(backHair, GlobalVariables.Instance.backHair, 0);
		SetPart(frontHair, GlobalVariables.Instance.frontHair, 0);
		SetPart(hat, GlobalVariables.Instance.hat, 0);
		SetPart(corset, GlobalVariables.Instance.corrset, 0);
		SetPart(pants, GlobalVariables.Instance.skirt, 0);
		SetPart(dress, GlobalVariables.Instance.dress, 0);
		SetPart(sockLeft, GlobalVariables.Instance.sock, 0);
		SetPart(sockRight, GlobalVariables.Instance.sock, 1);
		SetPart(shoeLeft, GlobalVariables.Instance.shoe, 0);
		SetPart(shoeRight, GlobalVariables.Instance.shoe, 1);
		SetPart(bracelet, GlobalVariables.Instance.bracelet, 0);
		SetPart(bag, GlobalVariables.Instance.bag, 0);
		SetPart(necklace, GlobalVariables.Instance.necklace, 0);
		SetPart(earringLeft, GlobalVariables.Instance.earrring, 0);
		SetPart(earringRight, GlobalVariables.Instance.earrring, 0);
		faceMask.pixels = GlobalVariables.Instance.faceMask;
	}

	//
	// A saved part is Category#texture#localIndex; the mirrored right sock or shoe is the sprite after it.
	//
	void SetPart(Image part, string savedPart, int spriteOffset)
	{
		if(string.IsNullOrEmpty(savedPart))
		{
			part.sprite = emptySprite;
			return;
		}

		string[] split = savedPart.Split('#');
		part.sprite = Resources.LoadAll<Sprite>("Items/" + split[0] + "/" + split[1])[int.Parse(split[2]) + spriteOffset];
	}
}
