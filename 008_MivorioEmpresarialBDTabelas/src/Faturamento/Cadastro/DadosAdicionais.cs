/*
 * Maps a row of TBL_ENTIDADES_DADOS_ADICIONAIS to a LinqToDB entity. The row holds licence numbers
 * and dates, a sale-release reason and date, a protocol date, an establishment category and two
 * registration numbers. None of these columns has NotNull, and each is a string or DateTime?, so a
 * new instance writes nulls for them.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    [Table("TBL_ENTIDADES_DADOS_ADICIONAIS")]
    public class DadosAdicionais : TabelaBase
    {
        #region Propriedades

        /// <summary>
        /// SkipOnInsert keeps CD_ENTIDADE out of INSERT statements, so an insert sends no value for
        /// it, while updates and deletes still find the row by it.
        /// </summary>
        [Column("CD_ENTIDADE", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column("NR_LICENCA_PF")]
        public string NumeroLicencaPoliciaFederal { get; set; }

        [Column("NR_LICENCA_EXERCITO")]
        public string NumeroLicencaExercito { get; set; }

        [Column("DS_MOTIVO_LIBERA_VENDA_PF")]
        public string MotivoLiberaVendaPoliciaFederal { get; set; }

        [Column("DT_LICENCA_PF")]
        public DateTime? DataLicencaPoliciaFederal { get; set; }

        [Column("DT_LICENCA_EXERCITO")]
        public DateTime? DataLicencaExercito { get; set; }

        [Column("DT_PROTOCOLO_PF")]
        public DateTime? DataProtocolo { get; set; }

        [Column("DT_LIBERA_VENDA_PF")]
        public DateTime? DataLiberaVendaPoliciaFederal { get; set; }

        [Column("DS_CATEGORIA_ESTABELECIMENTO")]
        public string CategoriaEstabelecimento { get; set; }

        [Column("NR_REGISTRO_ANP")]
        public string NumeroRegistroAnp { get; set; }

        [Column("NR_INSTALACAO_ANP")]
        public string NumeroInstalacaoAnp { get; set; }
        #endregion
    }
}
