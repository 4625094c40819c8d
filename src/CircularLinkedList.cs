using System.Collections.Generic;

/// <summary>
/// Walks a LinkedList as a ring.
/// </summary>
public static class CircularLinkedList
{
	/// <summary>
	/// The node after this one, or the list's first node after the last.
	/// </summary>
	public static LinkedListNode<T> NextOrFirst<T>(LinkedListNode<T> current)
	{
		return current.Next ?? current.List.First;
	}
}
