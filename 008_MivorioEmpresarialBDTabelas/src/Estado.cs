/*
 * Maps a row of TBL_ENDERECO_ESTADOS for linq2db with the state's tax rates and a navigable link
 * to its country; unlike the other tables here it does not derive from TabelaBase.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Cadastro;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENDERECO_ESTADOS")]
    public class Estado
    {
        [Column(Name = "CD_ESTADO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Marked as a key along with CD_ESTADO, so linq2db treats the pair as a composite key and
        /// matches both columns in updates and deletes.
        /// </summary>
        [Column(Name = "CD_IBGE", IsPrimaryKey = true)]
        public int CodigoIbge { get; set; }

        [Column(Name = "AL_ICMS_DENTRO")]
        public decimal AliquotaIcmsDentro { get; set; }

        [Column(Name = "PR_FCP")]
        public decimal PercentualFundoCombatePobreza { get; set; }

        [Column(Name = "AL_IBS_ESTADUAL")]
        public decimal AliquotaIbsEstadual { get; set; }

        [Column(Name = "AL_CBS")]
        public decimal AliquotaCbs { get; set; }

        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        [Column(Name = "DS_ESTADO")]
        public string DescricaoEstado { get; set; }

        [Column(Name = "CD_PAIS")]
        public int CodigoPais { get; set; }

        [Association(ThisKey = "CodigoPais", OtherKey = "CodigoPais")]
        public EnderecoPais EnderecosPaises { get; set; }
    }
}
