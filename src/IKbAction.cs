/*
 * Declares a perform method like the one in IAction, but one that receives a string of text.
 */
using UnityEngine;

public interface IKbAction {
	void perform(string text);
}
