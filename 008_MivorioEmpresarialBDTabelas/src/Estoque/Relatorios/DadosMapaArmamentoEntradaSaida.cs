/*
 * Maps rows of the TMP_MAPA_ARMAMENTO_ENTRADA_SAIDA table to a LinqToDB entity. Each row carries
 * company, branch and user codes, descriptions of the material, calibre, group and entity, and
 * figures for entry, exit and balance. No column is marked as a key or as an identity, so every
 * column is written on insert and rows can only be picked out by query conditions.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Relatorios
{
	using LinqToDB;
	using LinqToDB.Data;
	using LinqToDB.Mapping;

	using Mivorio.Empresarial.BD;

	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Linq.Expressions;

	using Utilitarios.Enums.Faturamento;

	[Table(Name = "TMP_MAPA_ARMAMENTO_ENTRADA_SAIDA")]
	public class DadosMapaArmamentoEntradaSaida
	{
		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }

		[Column("CD_CALIBRE")]
		public int? CodigoCalibre { get; set; }

		[Column("DS_CALIBRE")]
		public string DescricaoCalibre { get; set; }

		[Column("CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }

		[Column("DS_ENTIDADE")]
		public string DescricaoEntidade { get; set; }

		/// <summary>
		/// Entry, exit and balance are separate decimal columns; the mapping does not derive
		/// NR_SALDO from the other two.
		/// </summary>
		[Column("NR_ENTRADA")]
		public decimal NumeroEntrada { get; set; }

		[Column("NR_SAIDA")]
		public decimal NumeroSaida { get; set; }

		[Column("NR_SALDO")]
		public decimal NumeroSaldo { get; set; }

		[Column("CD_GRUPO")]
		public int? CodigoGrupo { get; set; }

		[Column("DS_GRUPO")]
		public string DescricaoGrupo { get; set; }

		[Column("CD_MATERIAL")]
		public int CodigoMaterial { get; set; }

		[Column("DS_MATERIAL")]
		public string DescricaoMaterial { get; set; }

		[Column("NR_DOCUMENTO")]
		public string NumeroDocumento { get; set; }

		[Column("DS_REGISTRO")]
		public string DescricaoRegistro { get; set; }

		/// <summary>
		/// This date is nullable, unlike DT_HORA_LCTO below, which is written as DateTime.MinValue
		/// when it is never assigned.
		/// </summary>
		[Column("DT_EMISSAO")]
		public DateTime? DataEmissao { get; set; }

		[Column("X_ENTRADA")]
		public bool BoolEntrada { get; set; }

		[Column("X_CALCULA_RETROATIVO")]
		public bool BoolCalculaRetroativo { get; set; }

		[Column("NR_ANTERIOR")]
		public int NumeroAnterior { get; set; }

		[Column("DT_HORA_LCTO")]
		public DateTime DataHoraLcto { get; set; }

		[Column("NR_CONTADOR")]
		public int NumeroContador { get; set; }
	}
}
