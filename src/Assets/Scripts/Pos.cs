/*
 * Integer grid coordinate whose Add, GetToDistance and Clone return new Pos objects without
 * changing this one; GetToDistance gives toPos minus this, per axis.
 */
using UnityEngine;

[System.Serializable]
public class Pos{
	public int pX,pY;

	/* Initialise */
	public Pos(int x, int y){
		pX = x;
		pY = y;
	}
	
	public Pos Add(Pos addPos)
	{
		return new Pos(pX + addPos.pX , pY + addPos.pY);
	}
	
	public Pos Add(int x , int y)
	{
		return new Pos(pX + x , pY + y);
	}
	
	public Pos GetToDistance(Pos toPos)
	{
		return new Pos(toPos.pX - pX , toPos.pY - pY);
	}

	public Pos Clone()
	{
		return new Pos(pX , pY);
	}

	public bool Compare(Pos target){
		if(pX == target.pX && pY == target.pY){
			return true;
		}

		return false;
	}
}
