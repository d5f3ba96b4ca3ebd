/*
 * Maps each priority to itself and reports four levels, so valid priorities are 0 through 3.
 */
namespace Intel.STC.Utils {
    public class IntPriorityConverter : IPriorityConverter<int> {
        int IPriorityConverter<int>.Convert(int priority) {
            return priority;
        }

        int IPriorityConverter<int>.PriorityCount {
            get { return 4; }
        }
    }
}
