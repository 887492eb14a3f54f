/*
 * Dispatches product events by name to the product service. The convertor service attaches
 * convertors to a single looked-up product, and the service-item service is used when products and
 * services are listed together. Find events fill Products, Product or Services on the result;
 * merge and delete run for their side effects.
 */
using System;
using AppEvent.Event;
using AppEvent.Result;

using Service;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles product events; the cast is null for other event types, and only branches that read
    /// evnt depend on it.
    /// </summary>
    public class ProductEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IMyProductService myProductService { get; set; }

        public IMyServService myServService { get; set; }

        public IItemConvertorService itemConvertorService { get; set; }

        public AppEvent.Event.EventResult execute(IGenericEvent Event)
        {
            ProductEvent evnt = Event as ProductEvent;
            ProductEventResult result = new ProductEventResult(EventResult.Result);
            if (Event.getName().Equals(ProductEvent.Merge))
            {
                // Merge is an upsert keyed on the product's Id: if findById returns a product it
                // is updated, otherwise the product is added as new, both with the event's
                // operator.
                var item = myProductService.findById(evnt.product.Id);
                if(item != null)
                    myProductService.updateProduct(evnt.product, evnt.Op);
               else
                    myProductService.addNewProduct(evnt.product, evnt.Op);
            }

            if(Event.getName().Equals(ProductEvent.FindActive))
            {
               result.Products =  myProductService.findAllActive();
            }
            if (Event.getName().Equals(ProductEvent.FindById))
            {
                result.Product = myProductService.findById(evnt.ProductId);
                // Convertors are attached only when the product exists, so a missing id leaves
                // Product null without calling the convertor service.
                if(result.Product != null)
                {
                    result.Product.Convertors = itemConvertorService.getConvertorsByItemId(result.Product.Id);
                }
            }

            if (Event.getName().Equals(ProductEvent.FindAll))
            {
                result.Products = myProductService.findAll();
            }

            // This branch fills both Products and Services for one event.
            if (Event.getName().Equals(ProductEvent.FindProdAndService))
            {
                result.Products = myProductService.findAll();
                result.Services = myServService.findAllServices();
            }

            if (Event.getName().Equals(ProductEvent.FindInactive))
            {
                result.Products = myProductService.findAllInactive();
            }
            if (Event.getName().Equals(ProductEvent.DeleteById))
            {
                myProductService.deleteById(evnt.ProductId, evnt.Op);
            }
            if(Event.getName().Equals(ProductEvent.FindByCatId))
            {
                result.Products = myProductService.findAllProdsByCat(evnt.CatId);
            }
            return result;
           
        }
    }
}
