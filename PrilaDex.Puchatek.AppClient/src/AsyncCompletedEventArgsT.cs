/*
 * Declares two handler delegates for async-completed events: a plain one and one that is generic
 * over the result type of its event args.
 */
using System.ComponentModel;

namespace PrilaDex.Puchatek.AppClient
{
    public delegate void AsyncCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    public delegate void AsyncCompletedEventHandler<TResult>(object sender, AsyncCompletedEventArgs<TResult> e);
}
