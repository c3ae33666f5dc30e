/*
 * A singleton component with no behaviour, holding only a public debug flag.
 */
using UnityEngine;


public class ChartboostController : SingletonBehaviour<ChartboostController>
{

	public bool showDebug;
}
