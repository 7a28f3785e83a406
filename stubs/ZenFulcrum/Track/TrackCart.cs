// Stand-in for the track-cart asset's component that holds a car on its rail. GamePlay disables
// it to free a car from the rail; the stand-in moves no cart.
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class TrackCart : MonoBehaviour { }
}
