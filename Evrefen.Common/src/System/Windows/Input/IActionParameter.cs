/*
 * Two contracts for running an action with a sender and a parameter, one untyped and one typed by
 * T.
 */
namespace System.Windows.Input
{
    interface IActionParameter
    {
        void ExecuteWithParameter(object objSender, object objParameter);
    }

    interface IActionParameter<T>
    {
        void ExecuteWithParameter(object objSender, T objParameter);
    }
}
