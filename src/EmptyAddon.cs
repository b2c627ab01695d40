/*
 * An addon that does no real work: it logs, passes an empty step to SaltLoom.RunAsync, and that
 * step queues completion back onto the main thread.
 */
using UnityEngine;
 
public class EmptyAddon : Addon
{

    public override void OnRunAddon()
    {
               
        print("running");
        SaltLoom.RunAsync(() => {
        
            print("running async");
            
            //come back
            SaltLoom.QueueOnMainThread(() => {
                
                print("run complete");
                                
                // The add-on is only reported complete from the main-thread queue, after the async
                // step has run.
                RunComplete();
            });

        });           
    }
    
    public override void OnFinalize()
    {
        print("Finalized dummy");
    }
}
