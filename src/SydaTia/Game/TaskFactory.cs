/*
 * Empty class: TaskFactory declares no fields, methods or constructors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
	public class TaskFactory
	{
	}

}
