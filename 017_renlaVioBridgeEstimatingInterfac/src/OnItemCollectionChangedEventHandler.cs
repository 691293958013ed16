/*
 * Declares the sender-plus-event-args handler signature for item collection change notifications.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    public delegate void OnItemCollectionChangedEventHandler(object sender, ItemCollectionChangedEventArgs e);
}
