/*
 * Runs a shop on top of ItemContainer. Clicking a stocked item buys it: the player's money is
 * checked, a count dialog opens for stacks, and the paid items move to the transfer container
 * through TransferPartial. Items added here count as sales, and the player is paid for the stack
 * size recorded in OnPreAddItem.
 */
using UnityEngine;

public class MerchantItemContainer : ItemContainer {
    public GameObject moneyPrefab;
    Item _lastInteractedItem = null ;
    int _lastStackSize ;

    protected override void OnItemInteraction(Item item) {
        _lastInteractedItem = item ;
        var playerMoney = Inventory.instance.money ;
        if( item.modifiedPrice <= playerMoney ) {
            if( item.isStackable ) {
                // Example: 50 money at price 7 allows 7 items, further limited by the stack size.
                var maxItems = Mathf.FloorToInt(playerMoney/item.modifiedPrice);
                OptionsWindow.instance.maxNumber = Mathf.Min(maxItems,item.stackSize);
                OptionsWindow.instance.textNumber = 1 ;
                OptionsWindow.InitButton1("Buy",OnBuyButtonPressed);
                OptionsWindow.InitButton2("Cancel");
                OptionsWindow.InitLabelText("Count");
                OptionsWindow.InitNumberText(1);
                OptionsWindow.OpenWindow();
            }
            else {
                OnBuyButtonPressed();
            }
        }
        else {
            GUIMaster.ShowInfoText("You cannot afford that item") ;
        }
    }

    protected override void OnAddItem(Item item) {
        base.OnAddItem(item);
        if( transferContainer != null || tempTransferContainer != null ) {
            // Payment uses the stack size recorded before any merge, because after a merge the
            // item passed here is the existing stack. modifiedPrice applies this container's
            // priceMod.
            var goldAmount = _lastStackSize*item.modifiedPrice ;
            Inventory.instance.money += goldAmount;
            ///make a sound!
            GUIMaster.ShowInfoText(goldAmount+" gold gained");
            SoundMaster.PlayQuick(SoundMaster.instance.moneySound);
        }
    }

    protected override void OnPreAddItem(Item item) {
        _lastStackSize = item.stackSize ;
    }

    void OnBuyButtonPressed() {
        if( _lastInteractedItem ) {
            var count = 1 ;
            var cost = 0 ;
            if( _lastInteractedItem.isStackable ) {
                count = OptionsWindow.instance.textNumber ;
                cost = count*_lastInteractedItem.modifiedPrice ;
            }
            else {
                cost = _lastInteractedItem.modifiedPrice ;
            }

            var transferSuccess = TransferPartial(_lastInteractedItem, count);
            if( transferSuccess ) {
                // Money is taken only when the transfer succeeded.
                Inventory.instance.money -= cost ;
            }
            GUIMaster.ShowInfoText(_lastInteractedItem.title+" received");
            SoundMaster.PlayQuick(SoundMaster.instance.moneySound);
        }

        _lastInteractedItem = null ;
    }

    public override bool CanAddItem(Item item) {
        if( base.CanAddItem(item) ) {
            // Unsellable items are refused here, which also stops TransferItemToContainer before
            // anything is removed.
            if( item.unsellable ) {
                GUIMaster.ShowInfoText("The merchant has no interest in purchasing that");
                return false ;
            }

            return true ;
        }

        return false ;
    }
}
