/*
 * LINQ to SQL maps this class to TBL_FINANCEIRO_MOEDAS, one currency per row, keyed by CD_MOEDA.
 * Each row carries its central-bank code, plural and singular descriptions, and the usual user and
 * timestamp audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_MOEDAS")]
	public class Moeda : IEntidadeBase
	{
		#region PROPRIEDADES

		[Column(Name = "CD_MOEDA", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_MOEDA_BANCO_CENTRAL")]
		public int CodigoMoedaBancoCentral { get; set; }
		[Column(Name = "DS_MOEDA")]
		public string Descricao { get; set; }
		[Column(Name = "DS_MOEDA_SINGULAR")]
		public string DescricaoMoedaSingular { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }


        #endregion
    }
}
