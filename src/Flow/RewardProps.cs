/*
 * Adjusts an inventory count through FlowAction.Apply and removes the whole stack when the result
 * falls to zero or below.
 */
using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Changes how many of propsId the inventory holds by method and value.
    /// </summary>
    public class RewardProps : FlowAction
    {
        public string propsId;
        public Method method;
        public int value;

        public override Status GetValue()
        {
            // An unknown props id reports Error and leaves the inventory as it was.
            if (Game.Data.Get<Props>(propsId) == null)
                return Status.Error;
            Inventory inventory = Game.GameData.Inventory;
            if (method == Method.Add)
                inventory.Add(propsId, value);
            else
            {
                int count = Apply(method, inventory.PropsCount(propsId), value);
                // E.g. holding 5 with Sub and value 7 gives -2, so all 5 are removed; Clear always
                // gives 0.
                if (count > 0)
                    inventory.Assign(propsId, count);
                else
                    inventory.Remove(propsId, inventory.PropsCount(propsId));
            }
            return Status.Success;
        }
    }
}
