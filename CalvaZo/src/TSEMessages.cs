/*
 * Message templates in which each ^ marks a point where StringUtils.GenerateMessageString inserts
 * the next parameter. MSG_0 is a lone ^, so its output is only the supplied parameter text.
 */
namespace CalvaZo { 

public class TSEMessages 
{
	// No error message
  public const string MSG_0       = "^" ; 

  // System errors
  public const string MSG_1		= "Internal program error : ^ : Please contact your System Administrator" ;
  public const string MSG_2		= "Internal program error : ^ " ;
  public const string MSG_3       = "Error while connecting to the Database" ;
  public const string MSG_4		= "Error While Updating DataBase : ^ : Please contact your System Administrator" ;
  public const string MSG_5		= "Error While Loading : ^ " ;
  /// <summary>
  /// This template has two ^ marks: the first parameter follows "Loading : " and the second follows
  /// "Exception : ".
  /// </summary>
  public const string MSG_6		= "Error While Loading : ^ : Exception : ^ " ;
	
  // Tool messages
  public const string MSG_1000	= "No Facts Selected. Please select a fact to add detail" ;
  public const string MSG_3000	= "You will lose any unsaved data you have entered in all parts of ElneDor. \n\nAre you sure you want to close the program immediately?\n" ;
}
}
