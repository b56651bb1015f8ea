/*
 * Maps the header rows of TBL_MATERIAIS_CONTAGEM_ESTOQUE to a LinqToDB entity whose CD_LANCAMENTO
 * column name also appears as a key column in the count item tables.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque
{
    [Table(Name = "TBL_MATERIAIS_CONTAGEM_ESTOQUE")]
    public class MateriaisContagemEstoque : TabelaBase
    {
        /// <summary>
        /// This column is both the key and an identity, so LinqToDB leaves it out of inserts and
        /// the database assigns the number; it has to be read back, for example with
        /// InsertWithIdentity, to learn the new value.
        /// </summary>
        [Column("CD_LANCAMENTO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoLancamento { get; set; }

        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column("CD_STATUS")]
        public Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento CodigoStatus { get; set; }

        [Column("DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column("DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column("X_CONFERIDO")]
        public bool BoolConferido { get; set; }

        [Column("DT_HORA_LCTO")]
        public DateTime? DataHoraLcto { get; set; }
    }
}
