using System;
using AppEvent.Event;
using AppEvent.Result;

using Service;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles product events; the cast is null for other event types, and only branches that read
    /// p depend on it.
    /// </summary>
    public class ProductEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IMyProductService myProductService { get; set; }

        public IMyServService myServService { get; set; }

        public IItemConvertorService itemConvertorService { get; set; }

        public AppEvent.Event.EventResult execute(IGenericEvent Event)
        {
            ProductEvent p = Event as ProductEvent;
            ProductEventResult r = new ProductEventResult(EventResult.Result);
            if (Event.getName().Equals(ProductEvent.Merge))
            {
                // Merge looks the product up by id first, updating an existing one and adding it
                // otherwise.
                var item = myProductService.findById(p.product.Id);
                if(item != null)
                    myProductService.updateProduct(p.product, p.Op);
               else
                    myProductService.addNewProduct(p.product, p.Op);
            }

            if(Event.getName().Equals(ProductEvent.FindActive))
            {
               r.Products =  myProductService.findAllActive();
            }
            if (Event.getName().Equals(ProductEvent.FindById))
            {
                r.Product = myProductService.findById(p.ProductId);
                if(r.Product != null)
                {
                    // Convertors are attached after loading, so a found product comes back with
                    // its conversions filled in.
                    r.Product.Convertors = itemConvertorService.getConvertorsByItemId(r.Product.Id);
                }
            }

            if (Event.getName().Equals(ProductEvent.FindAll))
            {
                r.Products = myProductService.findAll();
            }

            if (Event.getName().Equals(ProductEvent.FindProdAndService))
            {
                // Returns all products, active and inactive, together with all services.
                r.Products = myProductService.findAll();
                r.Services = myServService.findAllServices();
            }

            if (Event.getName().Equals(ProductEvent.FindInactive))
            {
                r.Products = myProductService.findAllInactive();
            }
            if (Event.getName().Equals(ProductEvent.DeleteById))
            {
                myProductService.deleteById(p.ProductId, p.Op);
            }
            if(Event.getName().Equals(ProductEvent.FindByCatId))
            {
                r.Products = myProductService.findAllProdsByCat(p.CatId);
            }
            return r;
           
        }
    }
}
