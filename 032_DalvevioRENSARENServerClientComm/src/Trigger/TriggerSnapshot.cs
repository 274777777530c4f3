/*
 * Records a trigger's id and whether it is suspended; ToString prints both, for example
 * "TriggerSnapshot(id: t1, isSuspended: True)".
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerSnapshot
    {
        /// <summary>
        /// The ID of the trigger
        /// </summary>
        public string Id { get; set; }

        public bool IsSuspended { get; set; }

        public override string ToString()
        {
            return string.Format("{0}(id: {1}, isSuspended: {2})", "TriggerSnapshot", Id, IsSuspended);
        }
    }
}
