/*
 * Wraps a single value of type T in a readable, writable property.
 */
namespace ValueHolders
{
	internal class ValueHolder<T>
	{
		private T data;
		public T Value
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}
	}
}
