/*
 * Lists service receipts by company, year and month, and runs the actions on them: create, create
 * from a queue of billable items, edit, delete, invoice, view the PDF, look up the accounting
 * entry or log, and export. On load, inicializa refreshes caches and sets button permissions,
 * carregaArvore builds the tree from server summaries, and selecionaNodeDefault selects a node.
 * Selecting a node raises treeView_AfterSelect, which calls carregaRecibos; carregaRecibos
 * replaces filterManager with that month's receipts and binds it to the grid. calculaTotais keeps
 * a synthetic totals item (Id 0) as the last grid row. Every grid action guards against that row,
 * and the formatting and painting handlers style it apart from the others.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Facilities;
using Facilities.Caches;
using Facilities.classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GRBase.contabil.Views;
using GRBase.generico;
using GRBase.selecao.Views;
using QuateVel.Properties;
using QuateVel.Views;
using PdfUtility;
using Domain.entity;
using GRBase.servicos.Views;
using Newtonsoft.Json;

namespace QuateVel
{
	/// <summary>
	/// Child form whose tree levels are fixed by position: 0 is the root, 1 a company (Tag =
	/// company id), 2 a year (Tag = year) and 3 a month (Tag = month), and only level 3 loads
	/// receipts.
	/// </summary>
	public class FListaRecibosDeServicos : GenericFormChild
	{
		/// <summary>
		/// Backing field for Preferencias. It stays null until the first read, then holds the same
		/// object for the form's lifetime.
		/// </summary>
		private PreferenciasDeServicosAFaturarDTO preferencias;

		private ToolStrip toolBar;

		private ToolStripButton btIncluir;

		private ToolStripButton btAlterar;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripButton btAtualizar;

		private ToolStripButton btExcluir;

		private System.Windows.Forms.SplitContainer splitContainer;

		private System.Windows.Forms.TreeView treeView;

		private System.Windows.Forms.DataGridView grid;

		private BindingSource bindingSource;

		private System.Windows.Forms.ImageList imageList;

		private ToolStripButton btExibirDocumento;

		private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEmissao;

		private System.Windows.Forms.DataGridViewTextBoxColumn Id;

		private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCliente;

		private System.Windows.Forms.DataGridViewTextBoxColumn IdFatura;

		private System.Windows.Forms.DataGridViewTextBoxColumn DataDaFatura;

		private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotal;

		private System.Windows.Forms.DataGridViewTextBoxColumn ValorDoDesconto;

		private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotalLiquido;

		private ToolStripButton btIncluirAPartirDaFila;

		private ToolStripButton btFaturar;

		private ToolStripDropDownButton btExportar;

		private ToolStripMenuItem mnExportarParaExcel;

		private ToolStripMenuItem mnExportarParaPdf;

		private ToolStripDropDownButton btOutrasAcoes;

		private ToolStripMenuItem mnConsultarLancamentoContabil;

		private ToolStripMenuItem mnConsultar;

		private ToolStripMenuItem mnConsultarLog;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripSeparator toolStripSeparator2;

		/// <summary>
		/// Read from the system parameter cache on each access and passed as the title when
		/// building the receipt PDF.
		/// </summary>
		public string TituloRecibosDeServicos
		{
			get
			{
				return Cache.ParametroDeSistemaCache.ValorDeParametro("TITULO_RECIBOS_DE_SERVICOS");
			}
		}

		/// <summary>
		/// Loaded lazily: the JSON stored under the login preference key is deserialized; if none
		/// is stored, defaults of one month, consolidation on and editing on are used. Later reads
		/// reuse the cached object, so preference changes made elsewhere are not seen until the
		/// form is reopened.
		/// </summary>
		private PreferenciasDeServicosAFaturarDTO Preferencias
		{
			get
			{
				if (this.preferencias != null)
				{
					return this.preferencias;
				}
				string preferencia = Login.GetPreferencia("PreferenciasDeServicosAFaturar");
				if (preferencia != null)
				{
					this.preferencias = JsonConvert.DeserializeObject<PreferenciasDeServicosAFaturarDTO>(preferencia);
				}
				else
				{
					this.preferencias = new PreferenciasDeServicosAFaturarDTO
					{
						NumeroDeMesesParaFaturamento = 1,
						IsConsolidarNotasDoMesmoSacado = true,
						IsEditarNotas = true
					};
				}
				return this.preferencias;
			}
		}

		/// <summary>
		/// Holds the receipts of the selected month plus the totals item. It is replaced as a whole
		/// on each load and never patched across months; delete removes items from it and the
		/// totals are recomputed over its FilteredData.
		/// </summary>
		private FilterManager<ReciboDeServicosProxy> filterManager = new FilterManager<ReciboDeServicosProxy>(new List<ReciboDeServicosProxy>());

		private System.ComponentModel.IContainer components = null;

		public FListaRecibosDeServicos()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Refreshes the shared caches the dialogs read from, then enables each action button
		/// according to Login.PodeAcessar with that button's access code. Errors are shown rather
		/// than thrown, so the form still opens with whatever state was reached.
		/// </summary>
		private void inicializa()
		{
			try
			{
				try
				{
					base.showWaitCursor();
					List<CacheBase> caches = new List<CacheBase>
					{
						Cache.EmpresaCache,
						Cache.AnoAgricolaCache,
						Cache.UnidadeDeNegocioCache,
						Cache.ClienteFornecedorCache
					};
					Cache.Atualiza(caches);
					// Alterar and Excluir are evaluated again in carregaRecibos for each node
					// selected, so these two settings last only until the first selection.
					this.btIncluir.Enabled = Login.PodeAcessar(501);
					this.btIncluirAPartirDaFila.Enabled = Login.PodeAcessar(540);
					this.btAlterar.Enabled = Login.PodeAcessar(502);
					this.btExcluir.Enabled = Login.PodeAcessar(503);
					this.btFaturar.Enabled = Login.PodeAcessar(325);
				}
				catch (Exception e)
				{
					base.showMessage(e);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Looks up a child by its display text only. An existing node keeps the Tag it was created
		/// with, and the tag argument is used only when a node is created. For example, a second
		/// summary for the same company name reuses the first company node and its id.
		/// </summary>
		private TreeNode buscaOuCriaNode(TreeNode parentNode, string texto, int tag)
		{
			foreach (TreeNode node in parentNode.Nodes)
			{
				if (node.Text == texto)
				{
					return node;
				}
			}
			TreeNode treeNode = parentNode.Nodes.Add(texto);
			treeNode.Tag = tag;
			return treeNode;
		}

		/// <summary>
		/// Rebuilds the tree from scratch as one root with company, year and month levels. Years
		/// are formatted "0000" and months "00", so the text matching in buscaOuCriaNode merges
		/// summaries of the same month, and month 3 becomes "03". Month nodes get image 1, while
		/// the other nodes keep the tree's default image 0.
		/// </summary>
		private void carregaArvore()
		{
			List<ResumoDeRecibosDeServicosDTO> resumos = WebserviceClients.Services.Servicos2.ListaResumoDeRecibosDeServicos(Login.SessionId);
			this.treeView.Nodes.Clear();
			TreeNode mainNode = this.treeView.Nodes.Add("RECIBOS DE SERVIÇOS");
			foreach (ResumoDeRecibosDeServicosDTO resumo in resumos)
			{
				TreeNode empresaNode = this.buscaOuCriaNode(mainNode, resumo.NomeDaEmpresa, resumo.IdEmpresa);
				TreeNode anoNode = this.buscaOuCriaNode(empresaNode, resumo.Ano.ToString("0000"), resumo.Ano);
				TreeNode mesNode = this.buscaOuCriaNode(anoNode, resumo.Mes.ToString("00"), resumo.Mes);
				mesNode.ImageIndex = 1;
				mesNode.SelectedImageIndex = 1;
				// The month value is assigned again even when the node already existed;
				// carregaRecibos casts this Tag to int.
				mesNode.Tag = resumo.Mes;
			}
			mainNode.Expand();
		}

		/// <summary>
		/// Nodes at level 0 to 2 show an empty list and disable edit and delete. A month node reads
		/// the company id from its grandparent and the year from its parent, then fetches that
		/// month's receipts from the server. In both cases calculaTotais appends the totals item,
		/// so the grid always has at least one row and Rows[0] below exists.
		/// </summary>
		private void carregaRecibos()
		{
			TreeNode node = this.treeView.SelectedNode;
			if (node.Level <= 2)
			{
				this.filterManager = new FilterManager<ReciboDeServicosProxy>(new List<ReciboDeServicosProxy>());
				this.btAlterar.Enabled = false;
				this.btExcluir.Enabled = false;
			}
			else
			{
				TreeNode empresaNode = node.Parent.Parent;
				int idEmpresa = (int)empresaNode.Tag;
				this.btAlterar.Enabled = Login.PodeAcessar(502);
				this.btExcluir.Enabled = Login.PodeAcessar(503);
				int mes = (int)node.Tag;
				int ano = (int)node.Parent.Tag;
				List<ReciboDeServicosProxy> recibos = WebserviceClients.Services.Servicos2.ListaRecibosDeServicosDaEmpresaNoMes(Login.SessionId, idEmpresa, ano, mes);
				this.filterManager = new FilterManager<ReciboDeServicosProxy>(recibos);
			}
			this.calculaTotais();
			this.grid.DataSource = this.filterManager.FilteredData;
			// Clears the selection the grid places on the first row when bound, so no row looks
			// selected until the grid gets focus; grid_Enter selects row 0 then.
			this.grid.Rows[0].Selected = false;
			this.grid.Rows[0].Cells[0].Selected = false;
		}

		/// <summary>
		/// Finds the totals item by Id == 0, or appends a new one, and sums the values of the items
		/// with Id &gt; 0 so the totals item never counts itself. For example, receipts of 100 and
		/// 50 with discounts of 10 and 0 give 150, 10 and a net of 140.
		/// </summary>
		private void calculaTotais()
		{
			ReciboDeServicosProxy totalizador = this.filterManager.FilteredData.Where(delegate (ReciboDeServicosProxy recibo)
			{
				return recibo.Id == 0;
			}).FirstOrDefault<ReciboDeServicosProxy>();
			if (totalizador == null)
			{
				totalizador = new ReciboDeServicosProxy();
				this.filterManager.FilteredData.Add(totalizador);
			}
			totalizador.ValorTotal = this.filterManager.FilteredData.Where(delegate (ReciboDeServicosProxy recibo)
			{
				return recibo.Id > 0;
			}).Select(delegate (ReciboDeServicosProxy recibo)
			{
				return recibo.ValorTotal;
			}).Sum();
			totalizador.ValorDoDesconto = this.filterManager.FilteredData.Where(delegate (ReciboDeServicosProxy recibo)
			{
				return recibo.Id > 0;
			}).Select(delegate (ReciboDeServicosProxy recibo)
			{
				return recibo.ValorDoDesconto;
			}).Sum();
			totalizador.ValorTotalLiquido = totalizador.ValorTotal - totalizador.ValorDoDesconto;
			// Refreshes the last item so the grid repaints the totals row. This relies on the
			// totals item being the last element, which holds when calculaTotais appended it.
			this.filterManager.FilteredData.ResetItem(this.filterManager.FilteredData.Count - 1);
		}

		/// <summary>
		/// carregaArvore always leaves exactly one root node, so after a load the first branch
		/// runs. It selects the root, which raises AfterSelect and shows the empty list with only
		/// the totals row.
		/// </summary>
		private void selecionaNodeDefault()
		{
			if (this.treeView.Nodes.Count <= 1)
			{
				this.treeView.SelectedNode = this.treeView.Nodes[0];
				this.treeView.Select();
				return;
			}
			if (this.treeView.Nodes[1].Nodes.Count > 0)
			{
				this.treeView.SelectedNode = this.treeView.Nodes[1].Nodes[0];
			}
		}

		/// <summary>
		/// Runs once when the form loads. The order matters: the caches and permissions must be
		/// ready before the tree is built, and the tree must exist before a node can be selected.
		/// </summary>
		private void view_Load(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.showWaitCursor();
					this.inicializa();
					this.carregaArvore();
					this.selecionaNodeDefault();
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Keyboard shortcuts reach the form first because KeyPreview is on. Delete acts only while
		/// the grid has focus, so Delete typed in other controls is not taken as a delete request.
		/// Each shortcut respects its button's Enabled state, and F5 always refreshes.
		/// </summary>
		private void view_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Insert:
					if (!this.btIncluir.Enabled)
					{
						return;
					}
					this.btIncluir_Click(this.btIncluir, null);
					return;
				case Keys.Delete:
					if (!this.grid.Focused || !this.btExcluir.Enabled)
					{
						return;
					}
					this.btExcluir_Click(this.btIncluir, null);
					return;
				case Keys.F2:
					if (!this.btAlterar.Enabled)
					{
						return;
					}
					this.btAlterar_Click(this.btIncluir, null);
					break;
				case Keys.F5:
					this.btAtualizar_Click(this.btAtualizar, null);
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Sorts by the clicked column's DataPropertyName through the base class helper.
		/// </summary>
		private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			base.SortGrid<ReciboDeServicosProxy>(this.grid, this.grid.Columns[e.ColumnIndex].DataPropertyName);
		}

		/// <summary>
		/// Double-click edits when allowed and opens the read-only view otherwise.
		/// </summary>
		private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (this.btAlterar.Enabled)
			{
				this.btAlterar_Click(this.btAlterar, e);
				return;
			}
			this.mnConsultar_Click(this.mnConsultar, e);
		}

		/// <summary>
		/// Applies only to the last row, the totals row. Every column except the three value
		/// columns is blanked, so its Id of 0 and empty fields do not show. With three receipts,
		/// Rows.Count is 4, and only row index 3 is affected.
		/// </summary>
		private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < this.grid.Rows.Count - 1)
			{
				return;
			}
			string[] colunas = new string[]
			{
				"ValorTotal",
				"ValorDoDesconto",
				"ValorTotalLiquido"
			};
			DataGridViewColumn coluna = this.grid.Columns[e.ColumnIndex];
			// These names must match the column Name values set in InitializeComponent, or the
			// totals row would lose its values.
			if (colunas.Contains(coluna.Name))
			{
				return;
			}
			e.Value = "";
		}

		/// <summary>
		/// Row index -1 is the header row and is skipped; only the last, totals row is drawn in
		/// bold.
		/// </summary>
		private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				return;
			}
			if (e.RowIndex == this.grid.Rows.Count - 1)
			{
				e.CellStyle.Font = Fontes.Bold;
			}
		}

		/// <summary>
		/// Every tree selection, whether by the user or by code, reloads the grid through this
		/// handler, with errors shown as a message.
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				try
				{
					base.showWaitCursor();
					this.carregaRecibos();
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		private void grid_Leave(object sender, EventArgs e)
		{
			this.grid.ClearSelection();
		}

		private void grid_Enter(object sender, EventArgs e)
		{
			this.grid.Rows[0].Selected = true;
		}

		/// <summary>
		/// The dialog fills the DTO passed in, and after OK this code reads the company and
		/// emission date from that same object. It uses them to find or create the month node where
		/// the new receipt belongs, then jumps to it.
		/// </summary>
		private void btIncluir_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					ReciboDeServicosDTO reciboDeServicos = new ReciboDeServicosDTO
					{
						DataDeEmissao = DateTime.Today,
						DataDeVencimento = DateTime.Today,
						Itens = new BindingList<ReciboDeServicosDTO.Item>()
					};
					using (ReciboDeServicosView reciboDeServicosView = new ReciboDeServicosView(reciboDeServicos, false))
					{
						reciboDeServicosView.ShowDialog();
						if (reciboDeServicosView.DialogResult == DialogResult.OK)
						{
							this.calculaTotais();
							TreeNode empresaNode = this.buscaOuCriaNode(this.treeView.Nodes[0], reciboDeServicos.NomeDaEmpresa, reciboDeServicos.IdEmpresa);
							TreeNode anoNode = this.buscaOuCriaNode(empresaNode, reciboDeServicos.DataDeEmissao.Year.ToString("0000"), reciboDeServicos.DataDeEmissao.Year);
							TreeNode mesNode = this.buscaOuCriaNode(anoNode, reciboDeServicos.DataDeEmissao.Month.ToString("00"), reciboDeServicos.DataDeEmissao.Month);
							mesNode.ImageIndex = 1;
							mesNode.SelectedImageIndex = 1;
							mesNode.Tag = reciboDeServicos.DataDeEmissao.Month;
							this.treeView.SelectedNode = mesNode;
							mesNode.EnsureVisible();
							// Reloads directly, so the grid refreshes even when the assignment
							// above raised no AfterSelect because mesNode was already selected.
							this.treeView_AfterSelect(this.treeView, null);
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Does nothing when no row is selected or the first selected row is the totals row, and
		/// refuses several rows at once. A receipt with IdFatura set opens read-only through
		/// mnConsultar_Click instead.
		/// </summary>
		private void btAlterar_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count != 0)
					{
						if (this.grid.SelectedRows[0].Index != this.grid.RowCount - 1)
						{
							if (this.grid.SelectedRows.Count > 1)
							{
								base.showInfo("Para esta operação selecione apenas um recibo!");
							}
							else
							{
								base.showWaitCursor();
								ReciboDeServicosProxy reciboDeServicosProxy = this.grid.SelectedRows[0].DataBoundItem as ReciboDeServicosProxy;
								if (reciboDeServicosProxy.IdFatura != null)
								{
									this.mnConsultar_Click(this.mnConsultar, null);
								}
								else
								{
									base.showWaitCursor();
									// The full receipt is fetched from the server because the grid
									// item holds only the listed columns.
									ReciboDeServicosDTO reciboDeServicos = WebserviceClients.Services.Servicos2.ConsultaReciboDeServicos(Login.SessionId, reciboDeServicosProxy.Id);
									using (ReciboDeServicosView reciboDeServicosView = new ReciboDeServicosView(reciboDeServicos, false))
									{
										reciboDeServicosView.ShowDialog();
										if (reciboDeServicosView.DialogResult == DialogResult.OK)
										{
											// On OK only the displayed fields are copied back into
											// the grid item and the totals recomputed; the list is
											// not reloaded from the server.
											reciboDeServicosProxy.DataDeEmissao = reciboDeServicos.DataDeEmissao;
											reciboDeServicosProxy.NomeDoCliente = reciboDeServicos.NomeDoCliente;
											reciboDeServicosProxy.ValorTotal = reciboDeServicos.ValorTotal;
											reciboDeServicosProxy.ValorDoDesconto = reciboDeServicos.ValorDoDesconto;
											reciboDeServicosProxy.ValorTotalLiquido = reciboDeServicos.ValorTotalLiquido;
											this.calculaTotais();
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Invoiced receipts are refused. After confirmation the server delete runs first, and the
		/// item leaves the local list only if that call returns without throwing.
		/// </summary>
		private void btExcluir_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count != 0)
					{
						if (this.grid.SelectedRows[0].Index != this.grid.RowCount - 1)
						{
							if (this.grid.SelectedRows.Count > 1)
							{
								base.showInfo("Para esta operação selecione apenas um recibo!");
							}
							else
							{
								int index = this.grid.SelectedRows[0].Index;
								ReciboDeServicosProxy reciboDeServicosProxy = this.grid.Rows[index].DataBoundItem as ReciboDeServicosProxy;
								if (reciboDeServicosProxy.IdFatura != null)
								{
									base.showInfo("Recibo já faturado. Exclusão não permitida!");
								}
								else if (base.Confirma("Confirma exclusão?"))
								{
									base.showWaitCursor();
									WebserviceClients.Services.Servicos2.ExcluiReciboDeServicos(Login.SessionId, reciboDeServicosProxy.Id);
									base.showDefaultCursor();
									this.filterManager.Remove(reciboDeServicosProxy);
									this.calculaTotais();
									// Reselects the same index, which now holds the row that
									// followed the deleted one.
									DataGridFacilities.SelectRow(this.grid, index);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Refreshes the shared caches and sets the two CacheLocal entries to null, then reloads
		/// only the current node's receipts. The tree itself is not rebuilt.
		/// </summary>
		private void btAtualizar_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.showWaitCursor();
					List<CacheBase> caches = new List<CacheBase>
					{
						Cache.EmpresaCache,
						Cache.AnoAgricolaCache,
						Cache.UnidadeDeNegocioCache,
						Cache.ClienteFornecedorCache
					};
					Cache.Atualiza(caches);
					CacheLocal.ContratosDeServicosAtivos = null;
					CacheLocal.Servicos = null;
					this.carregaRecibos();
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Fetches the full receipt and its company, builds the PDF in memory, writes it to a file
		/// and opens that file in the viewer. A missing receipt or company raises an exception that
		/// ends up in the message box.
		/// </summary>
		private void btExibirDocumento_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count != 0)
					{
						if (this.grid.SelectedRows[0].Index != this.grid.RowCount - 1)
						{
							if (this.grid.SelectedRows.Count > 1)
							{
								base.showInfo("Para esta operação selecione apenas um recibo!");
							}
							else
							{
								base.showWaitCursor();
								ReciboDeServicosProxy reciboDeServicosProxy = this.grid.SelectedRows[0].DataBoundItem as ReciboDeServicosProxy;
								ReciboDeServicosDTO reciboDeServicosDTO = WebserviceClients.Services.Servicos2.ConsultaReciboDeServicos(Login.SessionId, reciboDeServicosProxy.Id);
								if (reciboDeServicosDTO == null)
								{
									throw new Exception("Recibo não localizado!");
								}
								EmpresaDTO empresaDTO = Cache.EmpresaCache.Consulta(reciboDeServicosDTO.IdEmpresa);
								if (empresaDTO == null)
								{
									throw new Exception("Empresa não localizada!");
								}
								System.IO.MemoryStream documento = GRBase.facilities.ReciboDeServicosPdfBuilder.GeraPdf(reciboDeServicosDTO, empresaDTO, this.TituloRecibosDeServicos);
								string filename = FileWriter.Write(documento);
								PdfViewer.View(filename);
							}
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Checks the prerequisites in order before anything is created: an active year, an active
		/// child business unit, an active revenue account at the deepest grade (the first by
		/// Classificacao) and at least one active company. The first check that fails throws, and
		/// its message is shown.
		/// </summary>
		private void btIncluirAPartirDaFila_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					base.showWaitCursor();
					AnoAgricolaDTO anoAgricolaDTO = Cache.AnoAgricolaCache.AnosAgricolasAtivos.FirstOrDefault<AnoAgricolaDTO>();
					if (anoAgricolaDTO == null)
					{
						throw new Exception("Para emitir recibos de serviços é necessário que exista pelo menos um ano ativo no cadastro!");
					}
					UnidadeDeNegocioDTO unidadeDeNegocioDTO = Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas.FirstOrDefault<UnidadeDeNegocioDTO>();
					if (unidadeDeNegocioDTO == null)
					{
						throw new Exception("Para emitir recibos de serviços é necessário que exista pelo menos uma unidade de negócios ativa no cadastro!");
					}
					ContaContabilDTO contaContabilDTO = (from c in Cache.ContaContabilCache.ContasAtivas
					where c.GrupoDoDRE == "RECEITA BRUTA" && c.Grau == Cache.ContaContabilCache.MaiorGrau
					orderby c.Classificacao
					select c).FirstOrDefault<ContaContabilDTO>();
					if (contaContabilDTO == null)
					{
						throw new Exception("Para emitir recibos de serviços é necessário que exista pelo menos uma conta contábil de receita ativa no plano de contas!");
					}
					List<EmpresaDTO> empresas = (from emp in Cache.EmpresaCache.EmpresasAtivas
					orderby emp.Nome
					select emp).ToList<EmpresaDTO>();
					if (!empresas.Any<EmpresaDTO>())
					{
						throw new Exception("Não há empresas ativas!");
					}
					EmpresaDTO empresaDTO = empresas.First<EmpresaDTO>();
					// The selection dialog opens only when more than one company is active.
					// Cancelling it returns, and the finally block still restores the cursor.
					if (empresas.Count > 1)
					{
						using (SelecaoDeEmpresaView selecaoDeEmpresaView = new SelecaoDeEmpresaView())
						{
							selecaoDeEmpresaView.ShowDialog();
							if (selecaoDeEmpresaView.DialogResult != DialogResult.OK)
							{
								return;
							}
							empresaDTO = selecaoDeEmpresaView.EmpresaSelecionada;
						}
					}
					// The company chosen must have a head-office address before the billable-items
					// dialog opens.
					if (empresaDTO.EnderecoDaSede == null)
					{
						throw new Exception("Para emitir recibos de serviços é necessário definir o endereço da sede da empresa " + empresaDTO.Nome + " no cadastro de empresas!");
					}
					using (ServicosAFaturarView servicosAFaturarView = new ServicosAFaturarView(empresaDTO.Id, this.Preferencias))
					{
						servicosAFaturarView.ShowDialog();
						if (servicosAFaturarView.DialogResult == DialogResult.OK)
						{
							List<FaturavelDTO> faturaveisSelecionados = servicosAFaturarView.FaturaveisSelecionados;
							List<int> idsDosFaturaveis = faturaveisSelecionados.Select((FaturavelDTO f) => f.Id).ToList<int>();
							// Receipts are generated on the server from the ids of the selected
							// items. The code then jumps to today's month under the company of the
							// first selected item. If nothing was selected, First throws after the
							// server call, and that error is shown.
							WebserviceClients.Services.Servicos2.GeraRecibosAPartirDeFaturaveis(Login.SessionId, idsDosFaturaveis);
							FaturavelDTO faturavelDTO = faturaveisSelecionados.First<FaturavelDTO>();
							string nomeDaEmpresa = Cache.EmpresaCache.Consulta(faturavelDTO.IdEmpresa).Nome;
							TreeNode empresaNode = this.buscaOuCriaNode(this.treeView.Nodes[0], nomeDaEmpresa, faturavelDTO.IdEmpresa);
							TreeNode anoNode = this.buscaOuCriaNode(empresaNode, DateTime.Today.Year.ToString("0000"), DateTime.Today.Year);
							TreeNode mesNode = this.buscaOuCriaNode(anoNode, DateTime.Today.Month.ToString("00"), DateTime.Today.Month);
							mesNode.ImageIndex = 1;
							mesNode.SelectedImageIndex = 1;
							mesNode.Tag = DateTime.Today.Month;
							this.treeView.SelectedNode = mesNode;
							mesNode.EnsureVisible();
							this.treeView_AfterSelect(this.treeView, null);
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Only SelectedRows[0] is checked against the totals row. All selected rows are collected
		/// in grid order, and any invoiced receipt among them blocks the whole operation.
		/// </summary>
		private void btFaturar_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count == 0)
					{
						base.showInfo("Para esta operação selecione pelo menos um recibo!");
					}
					else if (this.grid.SelectedRows[0].Index == this.grid.RowCount - 1)
					{
						base.showInfo("Operação não permitida com a linha de total!");
					}
					else
					{
						List<ReciboDeServicosProxy> recibosSelecionados = this.grid.Rows.Cast<DataGridViewRow>().Where(delegate (DataGridViewRow row)
						{
							return row.Selected;
						}).Select(delegate (DataGridViewRow row)
						{
							return row.DataBoundItem as ReciboDeServicosProxy;
						}).ToList<ReciboDeServicosProxy>();
						List<ReciboDeServicosProxy> recibosFaturados = recibosSelecionados.Where(delegate (ReciboDeServicosProxy recibo)
						{
							return recibo.IdFatura != null;
						}).ToList<ReciboDeServicosProxy>();
						if (recibosFaturados.Any<ReciboDeServicosProxy>())
						{
							base.showInfo("Para esta operação selecione apenas recibos não faturados!");
						}
						else if (base.Confirma("Confirma a emissão da(s) fatura(s)?"))
						{
							base.showWaitCursor();
							// The Id > 0 filter removes the totals item, whose Id is 0, before the
							// ids are sent. After invoicing, the month is reloaded so the invoice
							// numbers and dates appear.
							int[] idsDosRecibos = (from recibo in recibosSelecionados
							where recibo.Id > 0
							select recibo.Id).ToArray<int>();
							WebserviceClients.Services.Vendas.EmiteFaturasDeRecibosDeServicos(Login.SessionId, idsDosRecibos);
							this.carregaRecibos();
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// When a month node is selected, the export title becomes the form text plus " - MM/YYYY".
		/// For example, month Tag 3 gives "03", and the year comes from the parent node's Tag.
		/// </summary>
		private void mnExportarParaExcel_Click(object sender, EventArgs e)
		{
			try
			{
				MesEAnoDTO mesEAnoDTO = null;
				if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Level == 3)
				{
					mesEAnoDTO = new MesEAnoDTO { MesAsString = ((int)this.treeView.SelectedNode.Tag).ToString("00"), AnoAsString = ((int)this.treeView.SelectedNode.Parent.Tag).ToString("0000") };
				}
				string titulo = this.Text;
				if (mesEAnoDTO != null)
				{
					titulo = string.Concat(new string[]
					{
						titulo,
						" - ",
						mesEAnoDTO.MesAsString,
						"/",
						mesEAnoDTO.AnoAsString
					});
				}
				ExcelUtility.XlsViewer.View(this.grid, Presentation.Infra.Context.Context.NomeDoAplicativo, titulo);
			}
			catch (Exception ex)
			{
				base.showMessage(ex);
			}
		}

		/// <summary>
		/// Uses the same title rule as the Excel export, with the PDF built from the grid by the
		/// base class.
		/// </summary>
		private void mnExportarParaPdf_Click(object sender, EventArgs e)
		{
			try
			{
				MesEAnoDTO mesEAnoDTO = null;
				if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Level == 3)
				{
					mesEAnoDTO = new MesEAnoDTO { MesAsString = ((int)this.treeView.SelectedNode.Tag).ToString("00"), AnoAsString = ((int)this.treeView.SelectedNode.Parent.Tag).ToString("0000") };
				}
				string titulo = this.Text;
				if (mesEAnoDTO != null)
				{
					titulo = string.Concat(new string[]
					{
						titulo,
						" - ",
						mesEAnoDTO.MesAsString,
						"/",
						mesEAnoDTO.AnoAsString
					});
				}
				base.exportToPdf(this.grid, titulo, null, Presentation.Infra.Context.Context.NomeDoAplicativo, false);
			}
			catch (Exception ex)
			{
				base.showMessage(ex);
			}
		}

		/// <summary>
		/// Uses the same single-row guards as edit, then opens the transaction history for this
		/// receipt id.
		/// </summary>
		private void mnConsultarLog_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.grid.SelectedRows.Count != 0)
				{
					if (this.grid.SelectedRows[0].Index != this.grid.RowCount - 1)
					{
						if (this.grid.SelectedRows.Count > 1)
						{
							base.showInfo("Para esta operação selecione apenas um recibo!");
						}
						else
						{
							int index = this.grid.SelectedRows[0].Index;
							ReciboDeServicosProxy reciboDeServicosProxy = this.grid.Rows[index].DataBoundItem as ReciboDeServicosProxy;
							string titulo = string.Format("Recibo de serviços {0}", reciboDeServicosProxy.Id);
							using FHistoricoDeTransacoesPorObjeto fHistoricoDeTransacoesPorObjeto = new FHistoricoDeTransacoesPorObjeto("RECIBOS DE SERVIÇOS", reciboDeServicosProxy.Id, titulo);
							fHistoricoDeTransacoesPorObjeto.ShowDialog();
						}
					}
				}
			}
			catch (Exception ex)
			{
				base.showMessage(ex);
			}
		}

		/// <summary>
		/// Rejects the operation when the totals row is selected anywhere in the selection, and
		/// does nothing silently when several rows are selected. The accounting entry is looked up
		/// by origin and receipt id. When none exists, the user is told it will be created at
		/// invoicing. The entry opens read-only unless Login.PodeAcessar allows editing.
		/// </summary>
		private void mnConsultarLancamentoContabil_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count != 0)
					{
						if (!this.grid.Rows[this.grid.RowCount - 1].Selected)
						{
							if (this.grid.SelectedRows.Count <= 1)
							{
								base.showWaitCursor();
								ReciboDeServicosProxy reciboDeServicosProxy = (ReciboDeServicosProxy)this.grid.SelectedRows[0].DataBoundItem;
								LancamentoContabilDTO lancamentoContabilDTO = WebserviceClients.Services.ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(Login.SessionId, "Recibo de Serviços", reciboDeServicosProxy.Id);
								if (lancamentoContabilDTO == null)
								{
									base.showInfo("Recibo ainda não contabilizado.\nA contabilização ocorrerá no faturamento!");
								}
								else
								{
									base.showDefaultCursor();
									bool isReadOnly = !Login.PodeAcessar(252);
									using (LancamentoContabilView lancamentoContabilView = new LancamentoContabilView(lancamentoContabilDTO, isReadOnly))
									{
										lancamentoContabilView.ShowDialog();
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Opens the receipt in read-only mode, using the same single-row guards as edit.
		/// </summary>
		private void mnConsultar_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					if (this.grid.SelectedRows.Count != 0)
					{
						if (this.grid.SelectedRows[0].Index != this.grid.RowCount - 1)
						{
							if (this.grid.SelectedRows.Count > 1)
							{
								base.showInfo("Para esta operação selecione apenas um recibo!");
							}
							else
							{
								ReciboDeServicosProxy reciboDeServicosProxy = this.grid.SelectedRows[0].DataBoundItem as ReciboDeServicosProxy;
								ReciboDeServicosDTO reciboDeServicos = WebserviceClients.Services.Servicos2.ConsultaReciboDeServicos(Login.SessionId, reciboDeServicosProxy.Id);
								base.showWaitCursor();
								using (ReciboDeServicosView reciboDeServicosView = new ReciboDeServicosView(reciboDeServicos, true))
								{
									reciboDeServicosView.ShowDialog();
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					base.showMessage(ex);
				}
			}
			finally
			{
				base.showDefaultCursor();
			}
		}

		/// <summary>
		/// Disposes the components container that owns the image list and the binding source.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. AutoGenerateColumns is off, so only the eight declared columns
		/// appear, each bound through DataPropertyName to a ReciboDeServicosProxy property.
		/// KeyPreview lets view_KeyDown see keys first, and the Load and KeyDown handlers are
		/// attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FListaRecibosDeServicos));
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.grid = new System.Windows.Forms.DataGridView();
			this.DataDaFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValorDoDesconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValorTotalLiquido = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DataDeEmissao = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IdFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValorTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.btIncluir = new System.Windows.Forms.ToolStripButton();
			this.btIncluirAPartirDaFila = new System.Windows.Forms.ToolStripButton();
			this.btAlterar = new System.Windows.Forms.ToolStripButton();
			this.btExcluir = new System.Windows.Forms.ToolStripButton();
			this.btFaturar = new System.Windows.Forms.ToolStripButton();
			this.btAtualizar = new System.Windows.Forms.ToolStripButton();
			this.btExibirDocumento = new System.Windows.Forms.ToolStripButton();
			this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
			this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.btOutrasAcoes = new System.Windows.Forms.ToolStripDropDownButton();
			this.mnConsultarLancamentoContabil = new System.Windows.Forms.ToolStripMenuItem();
			this.mnConsultar = new System.Windows.Forms.ToolStripMenuItem();
			this.mnConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			this.toolBar.AutoSize = false;
			this.toolBar.BackColor = System.Drawing.Color.LightSteelBlue;
			this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.btIncluir,
				this.btIncluirAPartirDaFila,
				this.btAlterar,
				this.btExcluir,
				this.btFaturar,
				this.toolStripSeparator1,
				this.btExibirDocumento,
				this.toolStripSeparator3,
				this.btAtualizar,
				this.toolStripSeparator2,
				this.btExportar,
				this.btOutrasAcoes
			});
			this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
			this.toolBar.Name = "toolBar";
			this.toolBar.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.toolBar.Size = new System.Drawing.Size(971, 50);
			this.toolBar.TabIndex = 4;
			this.toolBar.TabStop = true;
			this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 50);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.treeView);
			this.splitContainer.Panel1MinSize = 200;
			this.splitContainer.Panel2.Controls.Add(this.grid);
			this.splitContainer.Size = new System.Drawing.Size(971, 306);
			this.splitContainer.SplitterDistance = 200;
			this.splitContainer.TabIndex = 8;
			this.splitContainer.TabStop = false;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(200, 306);
			this.treeView.TabIndex = 6;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "folder.png");
			this.imageList.Images.SetKeyName(1, "application_view_detail.png");
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.AllowUserToOrderColumns = true;
			this.grid.AllowUserToResizeRows = false;
			this.grid.AutoGenerateColumns = false;
			this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.grid.ColumnHeadersHeight = 32;
			this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.DataDeEmissao,
				this.Id,
				this.NomeDoCliente,
				this.IdFatura,
				this.DataDaFatura,
				this.ValorTotal,
				this.ValorDoDesconto,
				this.ValorTotalLiquido
			});
			this.grid.DataSource = this.bindingSource;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
			this.grid.Location = new System.Drawing.Point(0, 0);
			this.grid.Margin = new System.Windows.Forms.Padding(0);
			this.grid.Name = "grid";
			this.grid.ReadOnly = true;
			this.grid.RowHeadersVisible = false;
			this.grid.RowTemplate.Height = 18;
			this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grid.ShowCellToolTips = false;
			this.grid.ShowEditingIcon = false;
			this.grid.Size = new System.Drawing.Size(767, 306);
			this.grid.StandardTab = true;
			this.grid.TabIndex = 1;
			this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
			this.grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grid_CellFormatting);
			this.grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grid_CellPainting);
			this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
			this.grid.Enter += new System.EventHandler(this.grid_Enter);
			this.grid.Leave += new System.EventHandler(this.grid_Leave);
			this.DataDaFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.DataDaFatura.DataPropertyName = "DataDaFatura";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.Format = "d";
			dataGridViewCellStyle3.NullValue = null;
			this.DataDaFatura.DefaultCellStyle = dataGridViewCellStyle3;
			this.DataDaFatura.HeaderText = "Data de Faturamento";
			this.DataDaFatura.Name = "DataDaFatura";
			this.DataDaFatura.ReadOnly = true;
			this.ValorDoDesconto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ValorDoDesconto.DataPropertyName = "ValorDoDesconto";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle4.Format = "N2";
			dataGridViewCellStyle4.NullValue = null;
			this.ValorDoDesconto.DefaultCellStyle = dataGridViewCellStyle4;
			this.ValorDoDesconto.HeaderText = "Valor Desconto";
			this.ValorDoDesconto.Name = "ValorDoDesconto";
			this.ValorDoDesconto.ReadOnly = true;
			this.ValorTotalLiquido.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ValorTotalLiquido.DataPropertyName = "ValorTotalLiquido";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.Format = "N2";
			dataGridViewCellStyle5.NullValue = null;
			this.ValorTotalLiquido.DefaultCellStyle = dataGridViewCellStyle5;
			this.ValorTotalLiquido.HeaderText = "Valor Líquido";
			this.ValorTotalLiquido.Name = "ValorTotalLiquido";
			this.ValorTotalLiquido.ReadOnly = true;
			this.DataDeEmissao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.DataDeEmissao.DataPropertyName = "DataDeEmissao";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DataDeEmissao.DefaultCellStyle = dataGridViewCellStyle6;
			this.DataDeEmissao.HeaderText = "Data";
			this.DataDeEmissao.Name = "DataDeEmissao";
			this.DataDeEmissao.ReadOnly = true;
			this.DataDeEmissao.Width = 97;
			this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Id.DataPropertyName = "Id";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Id.DefaultCellStyle = dataGridViewCellStyle7;
			this.Id.HeaderText = "Número";
			this.Id.Name = "Id";
			this.Id.ReadOnly = true;
			this.Id.Width = 96;
			this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle8;
			this.NomeDoCliente.HeaderText = "Cliente";
			this.NomeDoCliente.Name = "NomeDoCliente";
			this.NomeDoCliente.ReadOnly = true;
			this.IdFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.IdFatura.DataPropertyName = "IdFatura";
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.IdFatura.DefaultCellStyle = dataGridViewCellStyle9;
			this.IdFatura.HeaderText = "Número da Fatura";
			this.IdFatura.Name = "IdFatura";
			this.IdFatura.ReadOnly = true;
			this.IdFatura.Width = 96;
			this.ValorTotal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ValorTotal.DataPropertyName = "ValorTotal";
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle10.Format = "N2";
			dataGridViewCellStyle10.NullValue = null;
			this.ValorTotal.DefaultCellStyle = dataGridViewCellStyle10;
			this.ValorTotal.HeaderText = "Valor Total";
			this.ValorTotal.Name = "ValorTotal";
			this.ValorTotal.ReadOnly = true;
			this.bindingSource.DataSource = typeof(DataTransfer.Proxy.ReciboDeServicosProxy);
			this.btIncluir.Image = (System.Drawing.Image)resources.GetObject("btIncluir.Image");
			this.btIncluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btIncluir.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btIncluir.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btIncluir.Name = "btIncluir";
			this.btIncluir.Size = new System.Drawing.Size(44, 38);
			this.btIncluir.Text = "Incluir";
			this.btIncluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btIncluir.ToolTipText = "Incluir (Ins)";
			this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
			this.btIncluirAPartirDaFila.Image = QuateVel.Properties.Resources.application_go;
			this.btIncluirAPartirDaFila.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btIncluirAPartirDaFila.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btIncluirAPartirDaFila.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btIncluirAPartirDaFila.Name = "btIncluirAPartirDaFila";
			this.btIncluirAPartirDaFila.Size = new System.Drawing.Size(71, 38);
			this.btIncluirAPartirDaFila.Text = "Criar da fila";
			this.btIncluirAPartirDaFila.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btIncluirAPartirDaFila.Click += new System.EventHandler(this.btIncluirAPartirDaFila_Click);
			this.btAlterar.Image = (System.Drawing.Image)resources.GetObject("btAlterar.Image");
			this.btAlterar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btAlterar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btAlterar.Name = "btAlterar";
			this.btAlterar.Size = new System.Drawing.Size(46, 38);
			this.btAlterar.Text = "Alterar";
			this.btAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btAlterar.ToolTipText = "Alterar (F2)";
			this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
			this.btExcluir.Image = (System.Drawing.Image)resources.GetObject("btExcluir.Image");
			this.btExcluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btExcluir.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btExcluir.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btExcluir.Name = "btExcluir";
			this.btExcluir.Size = new System.Drawing.Size(46, 38);
			this.btExcluir.Text = "Excluir";
			this.btExcluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btExcluir.ToolTipText = "Excluir (Del)";
			this.btExcluir.Click += new System.EventHandler(this.btExcluir_Click);
			this.btFaturar.Image = QuateVel.Properties.Resources.page_white_gear;
			this.btFaturar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btFaturar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btFaturar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btFaturar.Name = "btFaturar";
			this.btFaturar.Size = new System.Drawing.Size(48, 38);
			this.btFaturar.Text = "Faturar";
			this.btFaturar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btFaturar.Click += new System.EventHandler(this.btFaturar_Click);
			this.btAtualizar.Image = (System.Drawing.Image)resources.GetObject("btAtualizar.Image");
			this.btAtualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btAtualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btAtualizar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btAtualizar.Name = "btAtualizar";
			this.btAtualizar.Size = new System.Drawing.Size(57, 38);
			this.btAtualizar.Text = "Atualizar";
			this.btAtualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btAtualizar.ToolTipText = "Atualizar (F5)";
			this.btAtualizar.Click += new System.EventHandler(this.btAtualizar_Click);
			this.btExibirDocumento.Image = QuateVel.Properties.Resources.page_white_text;
			this.btExibirDocumento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btExibirDocumento.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btExibirDocumento.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btExibirDocumento.Name = "btExibirDocumento";
			this.btExibirDocumento.Size = new System.Drawing.Size(92, 38);
			this.btExibirDocumento.Text = "Ver documento";
			this.btExibirDocumento.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btExibirDocumento.Click += new System.EventHandler(this.btExibirDocumento_Click);
			this.btExportar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.mnExportarParaExcel,
				this.mnExportarParaPdf
			});
			this.btExportar.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btExportar.Image = QuateVel.Properties.Resources.baseline_get_app_black_18dp;
			this.btExportar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btExportar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btExportar.Name = "btExportar";
			this.btExportar.Size = new System.Drawing.Size(63, 38);
			this.btExportar.Text = "Exportar";
			this.btExportar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.mnExportarParaExcel.Image = QuateVel.Properties.Resources.excel;
			this.mnExportarParaExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnExportarParaExcel.Name = "mnExportarParaExcel";
			this.mnExportarParaExcel.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.mnExportarParaExcel.Size = new System.Drawing.Size(180, 22);
			this.mnExportarParaExcel.Text = "Excel";
			this.mnExportarParaExcel.Click += new System.EventHandler(this.mnExportarParaExcel_Click);
			this.mnExportarParaPdf.Image = QuateVel.Properties.Resources.page_white_acrobat;
			this.mnExportarParaPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnExportarParaPdf.Name = "mnExportarParaPdf";
			this.mnExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.mnExportarParaPdf.Size = new System.Drawing.Size(180, 22);
			this.mnExportarParaPdf.Text = "Pdf";
			this.mnExportarParaPdf.Click += new System.EventHandler(this.mnExportarParaPdf_Click);
			this.btOutrasAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.mnConsultarLancamentoContabil,
				this.mnConsultar,
				this.mnConsultarLog
			});
			this.btOutrasAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btOutrasAcoes.Image = QuateVel.Properties.Resources.baseline_menu_black_18dp;
			this.btOutrasAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btOutrasAcoes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btOutrasAcoes.Name = "btOutrasAcoes";
			this.btOutrasAcoes.Size = new System.Drawing.Size(87, 38);
			this.btOutrasAcoes.Text = "Outras ações";
			this.btOutrasAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.mnConsultarLancamentoContabil.Image = QuateVel.Properties.Resources.application_form_magnify;
			this.mnConsultarLancamentoContabil.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnConsultarLancamentoContabil.Name = "mnConsultarLancamentoContabil";
			this.mnConsultarLancamentoContabil.Size = new System.Drawing.Size(383, 22);
			this.mnConsultarLancamentoContabil.Text = "Consultar lançamento contábil...";
			this.mnConsultarLancamentoContabil.Click += new System.EventHandler(this.mnConsultarLancamentoContabil_Click);
			this.mnConsultar.Image = QuateVel.Properties.Resources.page_white_find;
			this.mnConsultar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnConsultar.Name = "mnConsultar";
			this.mnConsultar.Size = new System.Drawing.Size(383, 22);
			this.mnConsultar.Text = "Consultar...";
			this.mnConsultar.Click += new System.EventHandler(this.mnConsultar_Click);
			this.mnConsultarLog.Image = QuateVel.Properties.Resources.script;
			this.mnConsultarLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnConsultarLog.Name = "mnConsultarLog";
			this.mnConsultarLog.Size = new System.Drawing.Size(383, 22);
			this.mnConsultarLog.Text = "Consultar log...";
			this.mnConsultarLog.Click += new System.EventHandler(this.mnConsultarLog_Click);
			this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
			this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 38);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(971, 356);
			base.Controls.Add(this.splitContainer);
			base.Controls.Add(this.toolBar);
			this.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.KeyPreview = true;
			base.MinimizeBox = false;
			base.Name = "FListaRecibosDeServicos";
			base.ShowInTaskbar = false;
			this.Text = "128 - Recibos de serviços";
			base.Load += new System.EventHandler(this.view_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
