/*
 * Delegates for functions of zero, one or two arguments.
 */
namespace PrilaDex.Puchatek.Core
{
    public delegate TResult Function<TResult>();

    public delegate TResult Function<Arg, TResult>(Arg arg);

    public delegate TResult Function<Arg1, Arg2, TResult>(Arg1 arg1, Arg2 arg2);
}
