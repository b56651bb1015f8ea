/*
 * Describes one item of a model, with plain int links to a cost center, company, vehicle, work and
 * employee, and it carries no LINQ to SQL attributes.
 */
using System;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    public class ModeloRateioItensEntidade
    {
        public int Codigo { get; set; }

        public string CodigoId { get; set; }

        public string CodigoItem { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoUsuarioAtualizou { get; set; }

        public DateTime DataCadastro { get; set; }

        public DateTime DataAtualizacao { get; set; }

        public int CodigoCentroCusto { get; set; }

        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// The percentage is a string, so parsing and decimal-separator handling fall to whoever
        /// reads it.
        /// </summary>
        public string NumeroPercentual { get; set; }

        public int CodigoVeiculo { get; set; }

        public int CodigoObra { get; set; }

        public int CodigoColaborador { get; set; }
    }
}
