/*
 * Runs itself at start; the run prints on a background task, then queues RunComplete back onto the
 * main thread.
 */
using UnityEngine;


public class TestAddonStarter : Addon {
	
    public override void OnRunAddon()
    {
			
		SaltLoom.RunAsync(()=>{
		
			print("Starting");
			SaltLoom.QueueOnMainThread(()=>{
				RunComplete();
			});
		});
    }
	
    public override void OnFinalize()
    {
		print("Finalizing starter");
    }
	
	void Start(){
		Run();
	}
}
