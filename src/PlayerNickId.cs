/*
 * Pairs a nickname with a numeric id as a plain data holder.
 */
using Mirror;

public class PlayerNickId
{
    public string Nick;
    public ulong Id;
}
