/*
 * Event data carrying one FileNode, set by the constructor.
 */
using System;

public class MessageEvent : EventArgs
{
    public FileNode Node;

    public MessageEvent(FileNode node)
    {
        Node = node;
    }
}
