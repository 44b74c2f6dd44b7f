/*
 * Downloads a set of images for a target address in two stages. First, a lookup request sends
 * baseUrl to a code service, and an image address and a source string are parsed out of the
 * returned text. Then that address is fetched repeatedly to fill every second slot of the images
 * array. StartDownload runs FetchAllPages inline or on a new thread, and callers poll GetStatus
 * and GetErrorMessage for the outcome. CreateSnapshot then decodes the filled slots into a
 * FrameSequence, and the shared response field lets CloseResponse close whatever response is
 * current.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Collections.Specialized;

namespace App
{
	public sealed class ImageDownloader
	{
		/// <summary>
		/// Leaves clientConfig unset, so it stays null here; SetUrl can supply the address later.
		/// </summary>
		public ImageDownloader()
		{
			baseUrl="";
			status = 5000;
			// The array is sized from ImageCount when the object is built, so changing ImageCount
			// afterwards doesn't resize existing instances.
			images = new byte[ImageCount][];
			errorMessage = "";
			response = null;
		}
		
		public ImageDownloader(string url, ClientConfig config)
		{
			baseUrl=url;
			clientConfig=config;
			status = 5000;
			images = new byte[ImageCount][];
			errorMessage = "";
			response = null;
		  }

        private System.Net.WebResponse response;
        private string baseUrl;	// 基URL。
		private int status;
		private string source;	// 源代码
		private ClientConfig clientConfig;
		public static int ImageCount=8;
		private byte[][] images;	// 图象
		private string errorMessage;	// 错误信息
		private static string codeServiceUrl="http://codes.baidu.com/codes/index/primary/YOUR_CODE_ID";
		private static string cookieUrl="http://proxy-list.example/";

        public void SetUrl(string url) {
			baseUrl=url;
		}
		
        /// <summary>
        /// The status field holds the status code: 200 on success, 1000 when images failed,
        /// 5000 while running or when the lookup failed.
        /// </summary>
        public int GetStatus() {
			return status;
		}
		
        public void ResetStatus() {
			status=5000;
		}
		
        /// <summary>
        /// With runInline false this returns at once, and the outcome must be read later through
        /// GetStatus.
        /// </summary>
        public void StartDownload(bool runInline) {
			if(runInline){
				FetchAllPages();
			}else {
			  Thread thread = new Thread(FetchAllPages);
			  thread.Start();
			}
		}
		
        public Image DecodeImage(int index) {
			// Precondition: images[index] must be non-null or this throws; CreateSnapshot checks
			// that before calling.
			MemoryStream ms = new MemoryStream(images[index].Length);
			ms.Write(images[index], 0, images[index].Length);
            ms.Seek(0, SeekOrigin.Begin);	// 必须将光标设置到头，否则无法获得图象。
			Image img = null;
			try {
				img = Image.FromStream(ms);		// 生成图象; the stream stays open while the image lives
			}catch(Exception){
				// Bytes that don't form a readable image give null rather than an exception.
				img=null;
			  ms.Close();
			}
			return img;
		}

        public FrameSequence CreateSnapshot() {
			FrameSequence sequence=new FrameSequence();
			sequence.Title=baseUrl;
			// FetchAllPages fills only even slots, so the odd Frames entries are never assigned
			// here.
			for( int i=0;i<ImageCount;i+=2 ){	// step=2
				if( images[i]==null ){
					sequence.Frames[i]=null;
				}else {
					sequence.Frames[i]=DecodeImage(i);
				}
			}
			sequence.Author=source;
			sequence.Kind=clientConfig;
			sequence.Label="";
			sequence.Description="";
			sequence.Category="";
			return sequence;
		}
		
        /// <summary>
        /// Closes whichever response FetchAllPages stored last, which may belong to a download
        /// running on another thread.
        /// </summary>
        public void CloseResponse() {
			if(response != null) response.Close();
		}
		
		// Thread run
		public void FetchAllPages() {
          System.Net.HttpWebRequest request = null;
			
			string page="";
			int start=0;
			string url;
			int retries;
			const int initialRetries=0;
			bool trying;	// 尝试中标志
			int imageIndex=0;
			// One retries counter serves both stages and is reset only when a lookup succeeds, so
			// all image fetches after it share a single budget of 30 retries.
			retries=initialRetries;
			trying=true;
			status=5000;
			// 读取URL
			NameValueCollection param=new NameValueCollection();
			param.Add("url", baseUrl);
			NameValueCollection cook=new NameValueCollection();	// 只在某些情况下用
			cook.Add("vw", cookieUrl);
			while( trying ){
				response = MultipartPoster.GetResponseAndRequest(out request, new Uri(string.Concat(codeServiceUrl, "?url=", Uri.EscapeDataString(baseUrl))), null, null, null, false, clientConfig, 500);
				if( response != null ){
                    // The body is decoded as UTF-16 and joined without line breaks, and reading
                    // stops once the joined text ends with "<br>".
                    System.IO.StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Unicode);
					try {
						page="";
						string line;
						while((line=sr.ReadLine()) !=null){	// 一行一行读取
							page+=line;
							if(page.EndsWith("<br>"))break;
						}
					}catch(Exception){}
					request.Abort();
					sr.Close();
					response.Close();
					
				}
				// Takes up to 120 characters starting 7 before "<body>", or at the start of the text.
				start=Math.Max(page.IndexOf("<body>")-7, 0);
				// If "<body>" is at index 20, start is 13 and url takes up to 120 characters from
				// there; an empty page gives start 0 and an empty url, which fails the check below
				// and leads to a retry.
				url=page.Substring(start, Math.Min(120, page.Length-start));
				// The image address starts after "</body>" and ends before "%3D"; source is
				// whatever follows "%3F" in it. A text without them counts as a failed lookup.
				if (page.IndexOf("<body>")>=0 && url.IndexOf("</body>")>=0 && url.IndexOf("%3D", url.IndexOf("</body>")+7)>=0){
					status=5000;
					url=url.Substring(url.IndexOf("</body>")+7);
					url=url.Substring(0, url.IndexOf("%3D"));
					// The +7 skips "</body>" and the +3 skips "%3F"; without "%3F", IndexOf gives
					// -1 and source starts at index 2 of the address.
					source=url.Substring(url.IndexOf("%3F")+3).Trim();
					retries=initialRetries;
					while( trying ){
						if(imageIndex<ImageCount){
							// Cleared first so that a failed attempt can't leave an earlier image
							// in this slot.
							images[imageIndex]=null;
							response = MultipartPoster.GetResponseWithHeaders(new Uri(url), null, null, null, clientConfig, false, 100300);
							if(response != null) {
                                System.IO.Stream stream = response.GetResponseStream();
								int current=0;
								int dataCountPerRead=0;
								byte[] buff=new byte[4096];
								try {
								  dataCountPerRead = stream.Read (buff, 0, buff.Length);
								  current += dataCountPerRead;
								  // Read it one chunk at a time
								  while(dataCountPerRead > 0) {
									// Each read appends at offset current; a full buffer doubles first.
									if(current == buff.Length) Array.Resize(ref buff, buff.Length * 2);
									// When a 4096-byte first read fills the buffer, it grows to
									// 8192 and this read writes from offset 4096 onward.
									dataCountPerRead = stream.Read(buff, current, buff.Length - current);
									current += dataCountPerRead;
								  }
								} catch (Exception) {
									current = 0;	// a broken download keeps nothing and is tried again
								}
                                // Only the bytes actually read are copied, so the stored array has
                                // no unused tail.
                                if (current > 0) {
                                    images[imageIndex] = new byte[current];
                                    Array.Copy(buff, 0, images[imageIndex], 0, current);
                                    buff = null;
                                }
								stream.Close();
								response.Close();
							}
							if( images[imageIndex]!=null && images[imageIndex].Length>0 ){
								// OK，退出循环
								imageIndex+=2;
							}else if(retries<30){	// 代理链接失败
								retries+=1;
								trying=true;
								System.Threading.Thread.Sleep(10000);
							}else {
								trying=false;	// 退出
								// imageIndex of 6 or more means slots 0, 2 and 4 were filled
								// before retries ran out, which still counts as success.
								if( imageIndex>=6 ){
									// OK
									status=200;
								}else {
                                    errorMessage = "加载代理文件失败。请检查网络或防火墙。";
									status=1000;
								}
							}
						}else {	// 退出循环
							// Reached once imageIndex passes ImageCount; with 8 this means slots
							// 0, 2, 4 and 6 are all filled.
							trying=false;
							status=200;	// 退出超时询问
						}
					}
				}else if(retries<30){
					retries+=1;
					trying=true;
					System.Threading.Thread.Sleep(10000);
				}else {
					trying=false;	// 退出
					errorMessage = "查找代理出错。请检查网络或防火墙。";
					status=5000;
				}
			}
		}
		
		/* 从URL抓HTML代码
		 * 原本作为函数处理，不过第二次只跑一遍
		 */
		private string GetByUrl(){
            // Reads the whole current response as UTF-16, so response must be open and non-null
            // when this is called.
            System.IO.StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Unicode);
			return sr.ReadToEnd();
		}
		
		public string GetErrorMessage() {
			return errorMessage;
		}
	}//end class
}
