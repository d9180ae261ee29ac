/*
 * Shows collection progress: for each configured item, finds the protobuf collections whose Type
 * as an int equals the item's kind, writes "amount|total" into its Text, and turns the text
 * magenta when the amount equals the total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectionManager : MonoBehaviour
{
    public CollectionItem[] collectionItems;

    List<gameProtobuf.Collection> gameCollections = new List<gameProtobuf.Collection>();


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    // update the collections' ammount based on the protobuf.collection data
    public void SetCollectionContent(List<gameProtobuf.Collection> collections)
    {
        int count = 0;

        // count tracks the index of i so that the array element itself is written. When several
        // collections share a kind the last one wins. A text that has turned magenta stays magenta
        // even if a later call shows less than the total.
        foreach(CollectionItem i in collectionItems)
        {
            foreach(gameProtobuf.Collection c in collections)
            {
                if ((int)c.Type == i.kind)
                {
                    collectionItems[count].displayText.text = c.Ammount.ToString() + "|" + c.Total.ToString();

                    if(c.Ammount == c.Total)
                    {
                        collectionItems[count].displayText.color = Color.magenta;
                    }
                }

            }

            count++;
        }
    }

    public bool CheckCollections(List<gameProtobuf.Collection> collections)
    {
        return false;
    }

    [System.Serializable]
    public struct CollectionItem
    {
         /// <summary>
         /// Compared with the collection's Type cast to int.
         /// </summary>
         public int kind;
         public Text displayText;
    }


}
