/*
 * Returns a closed element to its shared stack for reuse; SetPool must supply the stack first, and
 * only a visible element is pushed before the base close runs.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.UI
{
    public abstract class PoolableUIElement<T> : UIElement where T : PoolableUIElement<T>
    {
        private Stack<T> pool;

        public void SetPool(Stack<T> pool)
        {
            this.pool = pool;
        }

        public override void CloseElement()
        {
            if (IsVisible)
            {
                pool.Push((T) this);
            }

            base.CloseElement();
        }
    }
}
