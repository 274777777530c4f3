/*
 * UI layer identified by a PrivivioUILayerId. It takes in GameObjects through TransferObject and
 * reorders them by sibling index.
 */
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PrivivioUI
{
	public interface IPrivivioUILayer
	{
		PrivivioUILayerId Id { get; }
		void TransferObject(GameObject gameObject);

		void MoveToFront(GameObject gameObject);
		void MoveToBack(GameObject gameObject);
		int GetSiblingIndex(GameObject gameObject);
		void MoveToIndex(GameObject gameObject, int index);
	}
}
