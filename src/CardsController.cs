using UnityEngine;

/// <summary>
/// Base component of the cards controllers (SMCardsController).
/// </summary>
public class CardsController : MonoBehaviour {
}
