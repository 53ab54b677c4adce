/*
 * Delegates for one to four arguments that return R, which is always the last type parameter.
 */
namespace System
{
    public delegate R ActionR<T, R>(T obj);

    public delegate R ActionR<T1, T2, R>(T1 obj1, T2 obj2);

    public delegate R ActionR<T1, T2, T3, R>(T1 obj1, T2 obj2, T3 obj3);

    public delegate R ActionR<T1, T2, T3, T4, R>(T1 obj1, T2 obj2, T3 obj3, T4 obj4);
}
