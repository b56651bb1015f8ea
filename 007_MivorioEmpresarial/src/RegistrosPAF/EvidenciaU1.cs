/*
 * Holds one evidence record: a table name, a transaction timestamp, a program name, a transaction
 * identifier and a boolean operation flag.
 */
using System;

namespace Mivorio.Empresarial.RegistrosPAF
{
    public class EvidenciaU1
    {
        public string NomeTabela { get; set; }
        public DateTime DataTransacao { get; set; } 
        public string NomePrograma { get; set; } 
        public string IdentificadorTransacao { get; set; } 
        public bool Operacao { get; set; }
    }
}
