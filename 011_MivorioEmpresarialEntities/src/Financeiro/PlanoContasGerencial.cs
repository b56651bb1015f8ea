/*
 * Maps TBL_CONTABIL_PLANO_CONTAS_GERENCIAL, one management account per row, keyed by
 * CD_CONTA_GERENCIAL. CodigoCentroCusto is a plain int here, unlike the nullable cost-centre code
 * in CustoDesdobrado.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_CONTABIL_PLANO_CONTAS_GERENCIAL")]
	public class PlanoContasGerencial
	{
		#region PROPRIEDADES

		[Column(Name = "CD_CONTA_GERENCIAL", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "DS_CONTA_GERENCIAL")]
		public string DescricaoContaGerencial { get; set; }
		[Column(Name = "CD_CENTRO_CUSTO")]
		public int CodigoCentroCusto { get; set; }

		#endregion
	}
}
