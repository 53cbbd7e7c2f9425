/*
 * Maps a product type to a product label through a custom converter that casts Key to an unsigned
 * Id and strips diacritics from Name.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Helpers;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
	public class ProductProfile : Profile
	{
		public ProductProfile()
		{
			CreateMap<ProductTypeModel, sProductLabel>().ConvertUsing(new ProductLabelConverter());
		}
	}

	public class ProductLabelConverter : ITypeConverter<ProductTypeModel, sProductLabel>
	{
		public sProductLabel Convert(ProductTypeModel product, sProductLabel productData, ResolutionContext context)
		{
			// A null destination means AutoMapper supplied none, so a new label is made.
			if (productData == null)
			{
				productData = new sProductLabel();
			}

			var converter = new UnicodeToLatin();

			productData.Id = (uint)product.Key;
			productData.Data = converter.RemoveDiacritics(product.Name);

			return productData;
		}
	}
}
