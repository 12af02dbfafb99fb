/*
 * Without JsonProperty attributes, keys map by property name; Date stays an unparsed string.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemUpdateNewsResponse
{
	public List<NewsItem> NewsItems{ get; set;}
	public class NewsItem
	{
		public string Title{ get; set;}		
		public string Description{ get; set;}		
		public string Date{ get; set;}	
	}
	
}
