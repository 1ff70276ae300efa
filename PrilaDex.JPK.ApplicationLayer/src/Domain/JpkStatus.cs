namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The sending state of a JPK file. Saved by name in the state file; 013 and 025 also pass it
    /// as a short, so the numbers must not change.
    /// The parts' other names: Signed - a file ready to send, 013 Saved; Sending - queued or being
    /// sent, 013 QueuedForSending; ErrorWhileSending - 013 SendingFailed.
    /// </summary>
    public enum JpkStatus
    {
        Signed = 0,
        Sending = 1,
        Sent = 2,
        Processing = 3,
        Accepted = 4,
        ErrorWhileSending = 5,
        ServerConnectionInterrupt = 6,
        XsdErrors = 7,
        OperationCompleted = 8
    }
}
