-- Back-office tables read by stubs/WindowsFormsCBC/DAO/Dados.cs, with sample rows.
CREATE TABLE configuracao_automacao (ip_cbc varchar(64), porta_serial varchar(64));
CREATE TABLE bico (hex char(2) PRIMARY KEY, bico varchar(8) NOT NULL, bomba varchar(8) NOT NULL, produto varchar(40) NOT NULL);

INSERT INTO configuracao_automacao VALUES ('127.0.0.1', NULL);
INSERT INTO bico VALUES ('01', '1', '1', 'GASOLINA'), ('02', '2', '1', 'ETANOL'), ('03', '3', '2', 'DIESEL'), ('04', '4', '2', 'GASOLINA');
