/*
 * Maps each row of TBL_MATERIAIS_UNIDADE to a LinqToDB entity: each property is bound to one
 * column by its Column attribute, and the class holds no logic. Nullable ints stand for the three
 * agrochemical and SIPROQUIM unit codes that a row may leave empty.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The Table attribute binds the class to the table, so queries over this type read and write
    /// TBL_MATERIAIS_UNIDADE.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_UNIDADE")]
    /// <summary>
    /// Classe para manipulação da tabela TBL_MATERIAIS_UNIDADE
    /// </summary>
    public class MaterialUnidade
    {
        /// <summary>
        /// CD_UNIDADE is the primary key, so LinqToDB matches rows on Codigo when it builds updates
        /// and deletes.
        /// </summary>
        [Column(Name = "CD_UNIDADE", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }
        /// <summary>
        /// These unit codes are int? so an empty column reads back as null rather than as zero.
        /// </summary>
        [Column(Name = "CD_UNIDADE_AGROTOXICO")]
        public int? CodigoUnidadeAgrotoxico { get; set; }
        [Column(Name = "CD_UNIDADE_MEDIDA_AGROTOXICO")]
        public int? CodigoUnidadeMedidaAgrotoxico { get; set; }
        [Column(Name = "CD_UNIDADE_MEDIDA_SIPROQUIM")]
        public int? CodigoUnidadeMedidaSiproquim { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DS_ABREVIATURA")]
        public string Abreviatura { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string Descricao { get; set; }
        [Column(Name = "DS_UNIDADE_AGROTOXICO")]
        public string UnidadeAgrotoxico { get; set; }
        [Column(Name = "DS_UNIDADE_CTE")]
        public string UnidadeCte { get; set; }
        [Column(Name = "NR_CAPACIDADE")]
        public decimal Capacidade { get; set; }
        [Column(Name = "NR_DOSAGEM")]
        public decimal Dosagem { get; set; }
        [Column(Name = "NR_FATOR_CONVERSAO")]
        public decimal FatorConversao { get; set; }
        /// <summary>
        /// The X_ flag columns are read and written as bool.
        /// </summary>
        [Column(Name = "X_INTEIRA")]
        public bool Inteira { get; set; }
        [Column(Name = "X_REALIZAR_CALCULO_PELA_AREA_TOTAL")]
        public bool RealizarCalculoPelaAreaTotal { get; set; }
        /// <summary>
        /// Both date columns are plain DateTime, so a row must carry both values for this type to
        /// hold them.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
    }
}
