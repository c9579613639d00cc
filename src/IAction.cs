/*
 * Declares a single parameterless perform method that an implementer runs as an action.
 */
using UnityEngine;

public interface IAction {
	void perform();
}
