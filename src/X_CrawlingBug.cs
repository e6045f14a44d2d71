using UnityEngine;

//--------------------
public class X_CrawlingBug : X_CharacterAsset {
    //--------------------
    public X_CrawlingBug(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
