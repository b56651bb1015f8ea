/*
 * Maps rows of TBL_EMPRESAS_FILIAIS_RECEITAS_CREA to objects through LinqToDB attributes. Table
 * binds the class to that table, and each Column binds one property to the named column, so
 * LinqToDB queries and inserts move values between them. The class declares no methods of its own.
 */
using LinqToDB.Common;
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Filiais
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_RECEITAS_CREA")]
    public class ReceitaCrea : TabelaBase
    {
        #region Properties

        [Column(Name = "CD_RECEITA")]
        public int Codigo { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "DS_SERIE")]
        public string Serie { get; set; }

        [Column(Name = "NR_ART")]
        public string NumeroArt { get; set; }

        [Column(Name = "NR_ULTIMA_RECEITA")]
        public int NumeroUltimaReceita { get; set; }

        [Column(Name = "X_INATIVA")]
        public bool Inativa { get; set; }

        [Column(Name = "X_AGRUPA_PRODUTOS_CULTURA")]
        public bool AgrupaProdutosCultura { get; set; }

        [Column(Name = "NR_ULTIMA_RECEITA_BLOCO")]
        public int? NumeroUltimaReceitaBloco { get; set; }

        [Column(Name = "CD_RESPONSAVEL")]
        public int? CodigoResponsavel { get; set; }

        /// <summary>
        /// ArtTrt starts at 0 on any instance built in code, so an insert that never assigns it
        /// writes 0.
        /// </summary>
        [Column(Name = "X_ARTTRT")]
        public int ArtTrt { get; set; } = 0;

        [Column(Name = "NR_CONTADOR_RECEITUARIOS")]
        public int? NumeroContadorReceituarios { get; set; }

        [Column(Name = "DT_ANO_MES_BLOCO")]
        public DateTime? DataAnoMesBloco { get; set; }
        #endregion Properties
    }
}
