/*
 * Admin code-behind that lists news records from err.cc.bravenor_news in a paged DataGrid, with
 * first/previous/next/last links, per-row and checkbox-based bulk deletion, and an "update"
 * command that opens newsTextUpdate.aspx. Page_Load first requires a full set of session keys,
 * then binds only on the first request. Every handler that changes the data or the page index then
 * calls DataGridDataSouece to rebind and ImmediatelyDG to refresh the link states. That order
 * matters because ImmediatelyDG reads PageCount, which binding recomputes. Events are attached in
 * InitializeComponent, called from OnInit.
 */
using System;
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using err.cc; 
 
namespace err.renveRio { 
/// <summary>
///Manager_namesManagement 的摘要说明。 
/// </summary>
public class Manager_namesManagement : System.Web.UI.Page 
{ 
           protected System.Web.UI.WebControls.Panel Panel1;
           protected System.Web.UI.WebControls.DataGrid DataGrid1;
           protected System.Web.UI.WebControls.Panel Panel2;
           protected System.Web.UI.WebControls.Label LabTotal;
           protected System.Web.UI.WebControls.LinkButton LinkFirst;
           protected System.Web.UI.WebControls.LinkButton LinkPrevious;
           protected System.Web.UI.WebControls.LinkButton LinkNext;
           protected System.Web.UI.WebControls.LinkButton LinkFinally;
           protected System.Web.UI.WebControls.Label LabTotalPage;
           protected System.Web.UI.WebControls.Button ButDelete;
           protected System.Web.UI.WebControls.CheckBox CheckBox2;

           private void Page_Load(object sender, System.EventArgs e) 
           { 
            // 在此处放置用户代码以初始化页面
            
                 try
                { 
                 // All eight session keys must be present; if any is null the visitor is treated
                 // as timed out and the top frame is sent to the login page.
                 if(Session["schoolname"]!=null&&Session["Subjects"]!=null&&Session["truename"]!=null&&Session["AdminID"]!=null&&Session["power"]!=null&&Session["id"]!=null&&Session["adminClass"]!=null&&Session["Donly"]!=null 
                    ) 
                   { 
                     // On postbacks the grid is rebuilt from view state rather than rebound, so
                     // the row checkboxes keep the values the user posted until the handlers read
                     // them.
                     if(!IsPostBack) 
                      { 
                        DataGridDataSouece(); 
                        ImmediatelyDG(); 
                       
                     } 
                     // The browser dialog returns false on cancel, which stops the postback, so
                     // ButDelete_Click only runs after confirmation.
                     ButDelete.Attributes.Add("onclick", "return confirm('你确定删除吗？')"); 
                     
                    } 
                    else 
                   { 
                     
                     Response.Write("<script languge='javascript'>alert('你已经很久没操作了！');</script>");
                      
                     Response.Write("<script language='jscript'>");
                      
                       Response.Write("top.window.location='Man_Log.aspx';"); 
                       
                       Response.Write("</script>"); 
                       // Response.End ends the request by throwing ThreadAbortException, which the
                       // catch below must let through.
                       Response.End(); 
                      }
                  }
                      catch(System.Threading.ThreadAbortException)
                     { 
                       // Rethrown so that ending the response is not turned into a redirect by the
                       // general catch.
                       throw; 
                     }
                      catch
                     { 
                       // Any other failure during loading, such as a data error while binding,
                       // sends the user to the error page.
                       Response.Redirect("Myerr.aspx"); 
                     }
           }
   
     
          //实例化新闻参数 
          public err.cc.bravenor_news news=new err.cc.bravenor_news();
         

            //绑定Datagrid 
         public void DataGridDataSouece() 
         {      
              DataGrid1.DataSource=news.selectBravenor_news(); 
              DataGrid1.DataBind(); //总记录 
              // The total is the row count of the whole result table, not of the current page.
              LabTotal.Text=news.selectBravenor_news().Tables[0].Rows.Count.ToString(); 
              // Example: CurrentPageIndex 2 with PageCount 5 shows "3/5页".
              int a=this.DataGrid1.CurrentPageIndex+1; 
              int b=this.DataGrid1.PageCount; 
              LabTotalPage.Text=a.ToString()+"/"+b.ToString()+"页"; 
            
            } 
             //Datagrid立即更新 
        public void ImmediatelyDG() 
         { 
         //设链接列的可用
       if(DataGrid1.CurrentPageIndex==0) 
       { 
         LinkFirst.Enabled = false; 
         LinkPrevious.Enabled = false; 
       } 
       else 
       { 
         LinkFirst.Enabled = true; 
         LinkPrevious.Enabled = true; 
       } 
       // With a single page (index 0, PageCount 1), both tests hold, so all four links are
       // disabled.
       if(DataGrid1.CurrentPageIndex==DataGrid1.PageCount-1) 
       { 
         LinkNext.Enabled = false; 
         LinkFinally.Enabled = false; 
       } 
       else 
       { 
         LinkNext.Enabled = true; 
         LinkFinally.Enabled = true; 
       } 
      }
      #region Web 窗体设计器生成的代码
      /// <summary>
      /// The handlers, including Page_Load, are attached here on every request; without this call
      /// none of the methods below would receive events.
      /// </summary>
      override protected void OnInit(EventArgs e) 
         { 
            // 
            // CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。 
            // 
            InitializeComponent(); 
           base.OnInit(e); 
          } 
        
      /// <summary> 
     
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary> 
          private void InitializeComponent() 
          { 
            //设置事件方法 
            this.DataGrid1.ItemCreated+=new DataGridItemEventHandler(this.DataGrid1_ItemCreated); 
            this.DataGrid1.ItemCommand+=new DataGridCommandEventHandler(this.DataGrid1_ItemCommand); 
            this.DataGrid1.DeleteCommand+=new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand); 
            this.DataGrid1.ItemDataBound+=new DataGridItemEventHandler(this.DataGrid1_ItemDataBound); 
            this.ButDelete.Click+=new EventHandler(this.ButDelete_Click); 
            this.CheckBox2.CheckedChanged+=new EventHandler(this.CheckBox2_CheckedChanged); 
            this.LinkFirst.Click+=new EventHandler(this.LinkFirst_Click); 
            this.LinkPrevious.Click+=new EventHandler(this.LinkPrevious_Click); 
            this.LinkNext.Click+=new EventHandler(this.LinkNext_Click); 
            this.LinkFinally.Click+=new EventHandler(this.LinkFinally_Click); 
            this.Load+=new EventHandler(this.Page_Load); 
          } 
        #endregion
     
        //搜索下一页 
        private void LinkNext_Click(object sender, System.EventArgs e) 
         { 
              // The guard keeps CurrentPageIndex inside 0..PageCount-1, since DataGrid rejects an
              // out-of-range index when it binds.
              if(DataGrid1.CurrentPageIndex<DataGrid1.PageCount-1) 
              { 
                 DataGrid1.CurrentPageIndex+=1; 
                 DataGridDataSouece(); 
                 ImmediatelyDG(); 
              } 
          } 
     
         //首页 
          private void LinkFirst_Click(object sender, System.EventArgs e) 
          { 
             // Index 0 is always in range, so no guard is needed.
             DataGrid1.CurrentPageIndex=0; 
             DataGridDataSouece(); 
             ImmediatelyDG(); 
          }
     
   
        //搜索上一页 
         private void LinkPrevious_Click(object sender, System.EventArgs e) 
         { 
            if(DataGrid1.CurrentPageIndex>0) 
            { 
              DataGrid1.CurrentPageIndex-=1; 
              DataGridDataSouece(); 
              ImmediatelyDG(); 
           } 
         } 
    
    
        //末页 
        private void LinkFinally_Click(object sender, System.EventArgs e) 
          { 
            // Example: with PageCount 4 the index becomes 3.
            DataGrid1.CurrentPageIndex=DataGrid1.PageCount-1; 
            DataGridDataSouece(); 
            ImmediatelyDG(); 
           } 
   
   
        private void CheckBox2_CheckedChanged(object sender, System.EventArgs e) 
        { 
            // The header checkbox sets every row's CheckBox1 to its own state, but only for the
            // rows on the current page, the only ones in DataGrid1.Items.
            if(CheckBox2.Checked==true) 
            { 
              foreach(DataGridItem dgit in DataGrid1.Items) 
              { 
                 // Each row's template must contain a CheckBox with ID CheckBox1, otherwise the
                 // cast result is null and setting Checked fails.
                 CheckBox a=((CheckBox)dgit.FindControl("CheckBox1")); 
                 a.Checked=true; 
              } 
            }
      else 
      {    
         foreach(DataGridItem dgit in DataGrid1.Items) 
         { 
               CheckBox a=((CheckBox)dgit.FindControl("CheckBox1")); 
                 a.Checked=false; 
         } 
       } 
       ImmediatelyDG(); 
     }
 
           //批量删除 
      private void ButDelete_Click(object sender, System.EventArgs e) 
        { 
         // Each checked row is deleted by the id in its first cell, parsed as int; the grid is
         // rebound once, after all deletions.
         foreach(DataGridItem dgit in DataGrid1.Items) 
         { 
               CheckBox a=((CheckBox)dgit.FindControl("CheckBox1")); 
               if(a.Checked==true) 
              news.deleteBravenor_newsById(int.Parse(dgit.Cells[0].Text)); 
         } 
            DataGridDataSouece(); 
            ImmediatelyDG(); 
       } 
         private void DataGrid1_ItemCommand_1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
          { 
        if(e.CommandName=="update") 
        { 
        // Cell 0 holds the record id and cell 4 the text saved as newsName; they go through
        // session because the redirect carries no form data.
        Session["newsID"]=e.Item.Cells[0].Text; 
        Session["newsName"]=e.Item.Cells[4].Text; 
        Response.Redirect("newsTextUpdate.aspx"); 
        } 
    }

        private void DataGrid1_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
        { 
         if (e.Item.ItemType == ListItemType.Item || 
         e.Item.ItemType == ListItemType.AlternatingItem) 
         { 
             // Both handlers share the page-global script variable c. Mouseover saves the current
             // background and highlights the row, and mouseout restores it. Header and footer rows
             // are skipped by the type test.
             e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'"); 
             string fff= "this.style.backgroundColor=c;"; 
             e.Item.Attributes.Add("onmouseout", fff); 
         } 
     } 
         
         
   

         //删除 
        private void DataGrid1_DeleteCommand_1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
         { 
           try
            { 
           // The id comes from the row's first cell, so that column must render the bare integer.
           news.deleteBravenor_newsById(int.Parse(e.Item.Cells[0].Text)); 
           DataGridDataSouece(); 
           } 
            catch(Exception ex) 
          { 
              // Any failure in the delete or the rebind is absorbed: the grid is moved to
              // PageCount-1 and bound again, and the exception is otherwise not reported.
              DataGrid1.CurrentPageIndex=DataGrid1.PageCount-1; 
              DataGridDataSouece(); 
              ex.GetBaseException(); 
          }
    }
   
    //修改信息 
    private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
     { 
        // The id and the cell 4 text are stored in session before the redirect, since
        // newsTextUpdate.aspx reads them from there.
        if(e.CommandName=="update") 
        { 
        Session["newsID"]=e.Item.Cells[0].Text; 
        Session["newsName"]=e.Item.Cells[4].Text; 
        Response.Redirect("newsTextUpdate.aspx"); 
        } 
       } 
     private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
        { 
         if (e.Item.ItemType == ListItemType.Item || 
         e.Item.ItemType == ListItemType.AlternatingItem) 
         { 
             // The colour saved in c on mouseover is what mouseout restores, so the two attributes
             // must be added together.
             e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'"); 
             string fff= "this.style.backgroundColor=c;"; 
             e.Item.Attributes.Add("onmouseout", fff); 
         } 
     } 
   
         //删除 
        private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
         { 
           try
            { 
           // The id is parsed from the rendered text of cell 0; non-numeric text throws and is
           // handled by the catch below.
           news.deleteBravenor_newsById(int.Parse(e.Item.Cells[0].Text)); 
           DataGridDataSouece(); 
           } 
            catch(Exception ex) 
          { 
              // The exception is not rethrown or logged; the user only sees the grid rebound on
              // its last page.
              DataGrid1.CurrentPageIndex=DataGrid1.PageCount-1; 
              DataGridDataSouece(); 
              ex.GetBaseException(); 
          }
    } 
   
         //弹出删除框 
         private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
         {
           // Runs as each row is created, on postbacks as well, so the delete prompt is attached
           // to every row's buttons. Cells are scanned for the link buttons DataGrid generates,
           // matched by the text of their type name.
           foreach(TableCell elemnet in e.Item.Cells) 
           { 
               if(elemnet.Controls.Count>0) 
               { 
               foreach(object childelemnet in elemnet.Controls) 
                 if(childelemnet.ToString()== "System.Web.UI.WebControls.DataGridLinkButton") 
                { 
                  LinkButton button = (LinkButton)childelemnet; 
                  // Only buttons whose CommandName is exactly "Delete" get the prompt; cancelling
                  // the dialog stops the postback, so DataGrid1_DeleteCommand does not run.
                  if(button.CommandName=="Delete") 
                  button.Attributes.Add("onclick", "return confirm('你确定删除吗？')"); 
                  } 
                 } 
                } 
             } 
    }
   } 
