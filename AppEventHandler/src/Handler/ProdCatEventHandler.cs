using System;
using Service;
using AppEvent.Event;
using AppEvent.Result;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles product category events; each name is tested separately against the cast
    /// ProdCatEvent.
    /// </summary>
    public class ProdCatEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IProdCatService prodCatService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            ProdCatEvent p = Event as ProdCatEvent;
            ProdCatEventResult r = new ProdCatEventResult(EventResult.Result);
            if (Event.getName().Equals(ProdCatEvent.GetAllCats))
            {
                r.ProdCats = prodCatService.getAllCats();
            }
            if(Event.getName().Equals(ProdCatEvent.GetCatById))
            {
                r.ProdCat = prodCatService.getCatById(p.CatId);
            }
            if (Event.getName().Equals(ProdCatEvent.GetChildCats))
            {
                r.ProdCats = prodCatService.getChildCats(p.CatId);
            }
            if (Event.getName().Equals(ProdCatEvent.MoveCatById))
            {
                prodCatService.MoveCat(p.CatId, p.DestCatId, p.Op);
            }
            if (Event.getName().Equals(ProdCatEvent.MoveProdsToCat))
            {
                // Moves the listed products from the source category to the destination; unlike
                // the other writes, no operator is passed on.
                prodCatService.moveProdsToCat(p.ProdIds,p.SourceCatId,p.DestCatId);
            }

            if (Event.getName().Equals(ProdCatEvent.RemoveCatById))
            {
                prodCatService.RemoveCat(p.CatId);
            }

            if(Event.getName().Equals(ProdCatEvent.UpdateCat))
            {
                prodCatService.updateCat(p.CatId, p.Name, p.Code, p.Op);
            }

            if(Event.getName().Equals(ProdCatEvent.AddCat))
            {
               // Only AddCat returns the new category id, through CatId.
               r.CatId = prodCatService.AddNewCat(p.Name, p.Code,p.ParentId, p.Op);
            }
            // The service root and the regular product root are fetched by separate calls, and
            // both fill ProdCat.
            if(Event.getName().Equals(ProdCatEvent.GetServiceRootCat))
            {
                r.ProdCat = prodCatService.getServiceRootCat();
            }
            if(Event.getName().Equals(ProdCatEvent.GetProdRootCat))
            {
                r.ProdCat = prodCatService.getRegularProdRootCat();
            }
            if(Event.getName().Equals(ProdCatEvent.LockCatById))
            {
                prodCatService.lockCatById(p.CatId, p.Op);
            }

            if(Event.getName().Equals(ProdCatEvent.UnLockCatById))
            {
                prodCatService.unlockCatById(p.CatId, p.Op);
            }
            return r;
        }
    }
}
