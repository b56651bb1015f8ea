/*
 * Describes five searchable columns drawn from two tables, TBL_ENTIDADES and TBL_ENDERECO_CIDADES.
 * Each Column name carries its table prefix to tell the two sources apart. The class is sealed,
 * cdEntidade is the primary key, and none of the SearchColumn attributes sets Order.
 */
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Dominio.Atributos;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
   public sealed class FiltrosPesqEntidade
   {

      
      [Column(Name = "TBL_ENTIDADES.CD_ENTIDADE", IsPrimaryKey = true)]
      [Filter(Name = "Código")]
       [SearchColumn(Name = "Código", Width = 10)]
      public int cdEntidade { get; set; }

      [Column(Name = "TBL_ENTIDADES.DS_ENTIDADE")]
      [Filter(Name = "Entidade")]
        [SearchColumn(Name = "Entidade", Width = 40)]
        public string dsEntidade { get; set; }


      [Column(Name = "TBL_ENDERECO_CIDADES.DS_CIDADE")]
      [Filter(Name = "Cidade")]
        [SearchColumn(Name = "Cidade", Width = 30)]
        public string dsCidade { get; set; }


      [Column(Name = "TBL_ENDERECO_CIDADES.DS_UF")]
      [Filter(Name = "UF")]
        [SearchColumn(Name = "UF", Width = 10)]
        public string dsUf { get; set; }

      [Column(Name = "TBL_ENTIDADES.NR_CPFCNPJ")]
      [Filter(Name = "CPF/CNPJ")]
      [SearchColumn(Name = "CPF/CNPJ", Width = 10)]
      public string nr_CpfCnpj{ get; set; }

   }
}
