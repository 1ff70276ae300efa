/*
 * Returns the type a view model was written as. For objects implementing IPOCOViewModel it returns
 * the base type; for anything else, the runtime type. Null throws.
 */
using DevExpress.Mvvm.POCO;

using System;
using System.Linq;

namespace PrilaDex.Common.Styles.Generic.Commons {

    public static class TypeExtensions {
		public static Type GetDevExpressMvvmViewModelType(object viewModel)
		{
			if (viewModel is null)
			{
				throw new ArgumentNullException(nameof(viewModel));
			}

			if (viewModel.GetType().GetInterfaces().Any(el => el == typeof(IPOCOViewModel)))
			{
				return viewModel.GetType().BaseType;
			}
			return viewModel.GetType();
		}
	}
}
