/*
 * Routes the dress-up UI's sprite choices to the character: each method puts the given Sprite
 * straight onto one Image of the GirlSkinController in Character. It changes only what is shown
 * and writes nothing to GlobalVariables. Left and right socks and shoes are separate Images, so a
 * pair needs two calls.
 */
using UnityEngine;

public class DressUpLogic : MonoBehaviour
{
	public GirlSkinController Character;

	public void ChangeBackHair(Sprite sprite)
	{
		Character.backHair.sprite = sprite;
	}

	public void ChangeFrontHair(Sprite sprite)
	{
		Character.frontHair.sprite = sprite;
	}

	public void ChangeHat(Sprite sprite)
	{
		Character.hat.sprite = sprite;
	}

	public void ChangeCorset(Sprite sprite)
	{
		Character.corset.sprite = sprite;
	}

	public void ChangePants(Sprite sprite)
	{
		Character.pants.sprite = sprite;
	}

	public void ChangeDress(Sprite sprite)
	{
		Character.dress.sprite = sprite;
	}

	public void ChangeSockLeft(Sprite sprite)
	{
		Character.sockLeft.sprite = sprite;
	}

	public void ChangeSockRight(Sprite sprite)
	{
		Character.sockRight.sprite = sprite;
	}

	public void ChangeLeftShoe(Sprite sprite)
	{
		Character.shoeLeft.sprite = sprite;
	}

	public void ChangeRightShoe(Sprite sprite)
	{
		Character.shoeRight.sprite = sprite;
	}

	public void ChangeBracelet(Sprite sprite)
	{
		Character.bracelet.sprite = sprite;
	}

	public void ChangeBag(Sprite sprite)
	{
		Character.bag.sprite = sprite;
	}
}
