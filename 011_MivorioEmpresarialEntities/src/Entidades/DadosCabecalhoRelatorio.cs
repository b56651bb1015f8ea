/*
 * Plain holder for report header data: company names, Cr, Cnpj, contact details and address parts.
 * All are strings with public setters and no table mapping, so the values are filled elsewhere.
 */
namespace Mivorio.Empresarial.Entities.Entidades
{
    public class DadosCabecalhoRelatorio
    {
        public string RazaoSocial
        {
            set;
            get;
        }

        public string Fantasia
        {
            set;
            get;
        }

        public string Cr
        {
            set;
            get;
        }

        public string Cnpj
        {
            set;
            get;
        }

        public string Endereco
        {
            set;
            get;
        }

        public string Email
        {
            set;
            get;
        }

        public string Fone
        {
            set;
            get;
        }

        public string Cep
        {
            set;
            get;
        }

        public string Cidade
        {
            set;
            get;
        }

        public string Uf
        {
            set;
            get;
        }

        /// <summary>
        /// Numero and Letra are strings kept apart from Endereco and Bairro, so any header layout
        /// has to join the address parts itself.
        /// </summary>
        public string Numero
        {
            set;
            get;
        }

        public string Letra
        {
            set;
            get;
        }

        public string Bairro
        {
            set;
            get;
        }
    }
}
