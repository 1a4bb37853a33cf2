using UnityEngine;

/// <summary>
/// Marks an AI fighter's root; it adds no behaviour of its own.
/// </summary>
public class AiAnimation : MonoBehaviour
{
}
