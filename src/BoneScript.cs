using UnityEngine;

public class BoneScript : MonoBehaviour
{
	/// <summary>
	/// Puts a spawned enemy and all its bones on the Enemy layer, so the player's cast hits them
	/// and recognises them as the enemy.
	/// </summary>
	public static void AttachBonesToEnemy(Transform root)
	{
		int enemyLayer = LayerMask.NameToLayer("Enemy");
		if (root == null || enemyLayer < 0)
			return;
		SetLayer(root, enemyLayer);
	}

	static void SetLayer(Transform current, int layer)
	{
		current.gameObject.layer = layer;
		for (int i = 0; i < current.childCount; i++)
		{
			SetLayer(current.GetChild(i), layer);
		}
	}
}
