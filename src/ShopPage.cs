/*
 * Every time the shop panel is enabled, it clears the list under "view/con", requests shop data
 * for the current town, and has each returned entry shown through a ShopItem child.
 */
using UnityEngine;
public class ShopPage:MonoBehaviour{
    void OnEnable(){
        loadShop();
    }

    private void loadShop(){
        var content = transform.Find( "view/con" );
        Utils.CloseAllChild( content );
        LogicService.GetInstance().net.SendAndListen<LogicSer.ReqShopData,LogicSer.ResShopData>(LogicSer.MsgId.ShopData,(req)=>{
            // The request uses TownPage.instance.curTown, so that town must already be set when
            // this page is enabled.
            req.TownId = TownPage.instance.curTown;
        },(res)=>{
            int count = 0;
            foreach(var cnf in res.List){
                Utils.ReloadViewListWithOldChild( content,ref count,(child)=>{
                child.GetComponent<ShopItem>().Show(cnf);
            });  
            }
        }); 
    }
}
