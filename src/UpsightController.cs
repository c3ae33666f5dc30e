/*
 * Declares a singleton component class with no members of its own.
 */
using UnityEngine;

public class UpsightController : SingletonBehaviour<UpsightController>
{

}
